namespace Welririx.UI.Web
{
    /// <summary>
    /// An applet whose view sits inside the view of the applet that hosts it (a tab, a dashboard
    /// area): it works on the page of the current request, and that page runs its life too.
    /// </summary>
    public class ContainedVisualApplet : VisualApplet
    {
        public override Controls.Page Page
        {
            get { return CurrentPage; }
        }
    }
}
