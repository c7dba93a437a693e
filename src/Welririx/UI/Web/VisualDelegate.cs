namespace Welririx.UI.Web
{
    /// <summary>A child applet as its parent knows it: its id, moniker, and the CompList ID of the
    /// component whose value it gives the parent.</summary>
    public class VisualDelegate
    {
        internal const string BindState = "Welririx.Bind";

        public string AppletID { get; private set; }
        public string Moniker { get; private set; }
        public string Bind { get; private set; }

        public VisualDelegate(string appletID, string moniker, string bind)
        {
            AppletID = appletID;
            Moniker = moniker;
            Bind = bind;
        }
    }
}
