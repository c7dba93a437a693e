/*
 * Emits a wxSetValue call that puts Value into the browser control named by ControlID; both
 * strings go through Quote so they appear as script literals.
 */
namespace Welririx.UI.Web.Events
{
    /// <summary>Puts a value into a control in the browser.</summary>
    public class CmdSetControlValue : Command
    {
        public string ControlID { get; private set; }
        public string Value { get; private set; }

        public CmdSetControlValue(string controlID, string value)
        {
            ControlID = controlID;
            Value = value;
        }

        public override string ToScript()
        {
            return "wxSetValue(" + Quote(ControlID) + "," + Quote(Value) + ");";
        }
    }
}
