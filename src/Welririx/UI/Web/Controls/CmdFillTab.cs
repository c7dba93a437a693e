using System.Linq;
using System.Web.UI;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
    /// <summary>What fills a tab page: the tab pane, the page, and the user control loaded into it.
    /// Once the tab is filled it stands for the tab page's content (DisableAllControls takes it).
    /// Added to a page as a command, it makes its tab page the current one.</summary>
    public class CmdFillTab : Control
    {
        public string TabPaneID { get; private set; }
        public string TabPageID { get; private set; }
        public string Url { get; private set; }
        public bool Grow { get; private set; }
        public string Title { get; private set; }

        /// <summary>The tab page that was filled, when it is on the current page.</summary>
        internal Control Content { get; set; }

        public CmdFillTab(string tabPaneID, string tabPageID, string url) : this(tabPaneID, tabPageID, url, false, "") { }

        public CmdFillTab(string tabPaneID, string tabPageID, string url, bool grow, string title)
        {
            TabPaneID = tabPaneID;
            TabPageID = tabPageID;
            Url = url;
            Grow = grow;
            Title = title;
        }

        /// <summary>The tab page of the current request's view, or null.</summary>
        internal TabPage FindTabPage()
        {
            Page page = VisualApplet.CurrentPage;
            TabPane pane = page != null ? page.FindViewControl(TabPaneID) as TabPane : null;
            return pane != null ? pane.Pages.FirstOrDefault(p => p.ID == TabPageID) : null;
        }

        /// <summary>Loads the user control into the tab page now, so that its controls can be found.</summary>
        public Result PreloadChildControls()
        {
            TabPage tab = FindTabPage();
            if (tab == null)
                return new Result(this, 0, ResultSeverity.Error, LocalStrings.Load("ControlNotFound", TabPaneID + "/" + TabPageID));
            tab.LoadUserControl(Url);
            Content = tab;
            return Result.Success;
        }
    }
}
