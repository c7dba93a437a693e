namespace Welririx.UI.Web
{
    /// <summary>An applet as another calls it back: its id and moniker.</summary>
    public class VisualDelegate
    {
        public VisualDelegate(string appletID, string moniker)
        {
            AppletID = appletID;
            Moniker = moniker;
        }

        public string AppletID { get; private set; }

        public string Moniker { get; private set; }
    }
}
