using System.Linq;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>What fills a tab page: the tab pane, the page, and the user control loaded into it.
    /// Once the tab is filled it stands for the tab page's content (DisableAllControls takes it).</summary>
    public class CmdFillTab : Control
    {
        public string TabPaneID { get; private set; }
        public string TabPageID { get; private set; }
        public string Url { get; private set; }

        /// <summary>The tab page that was filled, when it is on the current page.</summary>
        internal Control Content { get; set; }

        public CmdFillTab(string tabPaneID, string tabPageID, string url)
        {
            TabPaneID = tabPaneID;
            TabPageID = tabPageID;
            Url = url;
        }
    }
}
