namespace Welririx.UI.Web.Events
{
    /// <summary>Closes the window of a view and lets the window that opened it show its changes.</summary>
    public class CmdCloseWindow : Command
    {
        public override string ToScript()
        {
            return "if(window.opener&&window.opener.__doPostBack){window.opener.__doPostBack('','');}window.close();";
        }
    }
}
