using System.Linq;
using Welririx.Core;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Controls
{
    /// <summary>Fills a page of a tab pane with a user control and makes it the current page.</summary>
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
            TabPane pane = page != null ? page.FindViewControl(TabPaneID) as TabPane : null;
            TabPage tab = pane != null ? pane.Pages.FirstOrDefault(p => p.ID == Tab) : null;
            if (tab == null)
                return new Result(this, 0, ResultSeverity.Error, LocalStrings.Load("ControlNotFound", TabPaneID + "/" + Tab));
            tab.LoadUserControl(Url);
            pane.Current = tab;
            return Result.Success;
        }

        public override string ToScript()
        {
            return new CmdSetCurrentTab(TabPaneID, Tab).ToScript();
        }
    }
}
