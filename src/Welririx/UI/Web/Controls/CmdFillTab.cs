using Welririx.Core;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Controls
{
    /// <summary>
    /// Fills a tab of a tab pane with a user control and shows that tab: the tab is the
    /// UserControlContainer of the tab's name inside the pane.
    /// </summary>
    public class CmdFillTab : Command
    {
        public string TabPaneID { get; private set; }
        public string Tab { get; private set; }
        public string Url { get; private set; }
        public bool Grow { get; private set; }
        public string Title { get; private set; }

        public CmdFillTab(string tabPaneID, string tab, string url) : this(tabPaneID, tab, url, false, "") { }

        public CmdFillTab(string tabPaneID, string tab, string url, bool grow, string title)
        {
            TabPaneID = tabPaneID;
            Tab = tab;
            Url = url;
            Grow = grow;
            Title = title;
        }

        /// <summary>Loads the user control into the tab now, so that its controls can be found.</summary>
        public Result PreloadChildControls()
        {
            Page page = VisualApplet.CurrentPage;
            System.Web.UI.Control pane = page != null ? page.FindViewControl(TabPaneID) : null;
            UserControlContainer tab = pane != null ? pane.FindControl(Tab) as UserControlContainer : null;
            if (tab == null)
                return new Result(this, 0, ResultSeverity.Error, LocalStrings.Load("ControlNotFound", TabPaneID + "/" + Tab));
            tab.LoadUserControl(Url);
            return Result.Success;
        }

        public override string ToScript()
        {
            return new CmdSetCurrentTab(TabPaneID, Tab).ToScript();
        }
    }
}
