/*
 * A command that, as script, calls wxSetValidationMsg in the browser with a control ID and a
 * message.
 */
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Controls
{
    /// <summary>Shows a validation message beside a control in the browser.</summary>
    public class CmdSetValidationMsg : Command
    {
        public string ControlID { get; private set; }
        public string Message { get; private set; }

        public CmdSetValidationMsg(string controlID, string message)
        {
            ControlID = controlID;
            Message = message;
        }

        public override string ToScript()
        {
            // Both values pass through the base class's Quote before they are placed in the call.
            return "wxSetValidationMsg(" + Quote(ControlID) + "," + Quote(Message) + ");";
        }
    }
}
