/*
 * Emits a single wxFocus call with the quoted control ID, which moves the browser's cursor into
 * that control.
 */
namespace Welririx.UI.Web.Events
{
    /// <summary>Puts the cursor into a control.</summary>
    public class CmdSetFocus : Command
    {
        public string ControlID { get; private set; }

        public CmdSetFocus(string controlID)
        {
            ControlID = controlID;
        }

        public override string ToScript()
        {
            return "wxFocus(" + Quote(ControlID) + ");";
        }
    }
}
