namespace Welririx.UI.Web.Events
{
    /// <summary>Shows a message box in the browser.</summary>
    public class CmdShowMessageBox : Command
    {
        public enum MessageBoxType
        {
            Ok,
            OK = Ok,
            OkCancel,
            YesNo
        }

        public string Message { get; private set; }
        public MessageBoxType Type { get; private set; }

        public CmdShowMessageBox(string message, MessageBoxType type)
        {
            Message = message;
            Type = type;
        }

        public override string ToScript()
        {
            return "alert(" + Quote(Message) + ");";
        }
    }
}
