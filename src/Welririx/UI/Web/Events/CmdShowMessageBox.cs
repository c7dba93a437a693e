namespace Welririx.UI.Web.Events
{
    /// <summary>Shows a message box in the browser; with an answer rule, the button the user
    /// presses ("Yes", "No", "OK", "Cancel") is posted back to that rule.</summary>
    public class CmdShowMessageBox : Command
    {
        public enum MessageBoxType
        {
            Ok,
            OK = Ok,
            Warning,
            OkCancel,
            OKCancel = OkCancel,
            YesNo
        }

        [System.Flags]
        public enum MessageBoxButton
        {
            OK = 1,
            Cancel = 2,
            OkCancel = OK | Cancel,
            Yes = 4,
            yes = Yes,
            No = 8,
            no = No,
            YesNo = Yes | No,
            CancelButton = 16
        }

        public string Message { get; private set; }
        public MessageBoxType Type { get; private set; }

        /// <summary>The applet rule that takes the answer, or null.</summary>
        public string AnswerRule { get; set; }

        public CmdShowMessageBox(string message, MessageBoxType type)
        {
            Message = message;
            Type = type;
        }

        public override string ToScript()
        {
            if (AnswerRule == null)
                return "alert(" + Quote(Message) + ");";
            string yes = Type == MessageBoxType.YesNo ? "Yes" : "OK";
            string no = Type == MessageBoxType.YesNo ? "No" : "Cancel";
            return "__doPostBack('wxrule'," + Quote(AnswerRule + "|") + "+(confirm(" + Quote(Message) + ")?'" + yes + "':'" + no + "'));";
        }
    }
}
