using System.Web;

namespace Welririx.UI.Web.Events
{
    /// <summary>Something a page does in the browser when its response arrives, written as script.</summary>
    public abstract class Command
    {
        public abstract string ToScript();

        protected static string Quote(string text)
        {
            return "'" + HttpUtility.JavaScriptStringEncode(text ?? "") + "'";
        }
    }
}
