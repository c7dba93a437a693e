using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Controls
{
    /// <summary>Disables or enables a button inside a composite control (a navigation bar's previous and next).</summary>
    public class CmdSetInternalButtonDisabled : Command
    {
        public string ButtonID { get; private set; }
        public bool Disabled { get; private set; }

        public CmdSetInternalButtonDisabled(string buttonID, bool disabled)
        {
            ButtonID = buttonID;
            Disabled = disabled;
        }

        public override string ToScript()
        {
            return "wxSetAttribute(" + Quote(ButtonID) + ",'disabled'," + (Disabled ? "true" : "false") + ");";
        }
    }
}
