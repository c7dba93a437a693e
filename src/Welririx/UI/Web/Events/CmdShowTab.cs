/*
 * Turns a request to show or hide one tab into a single line of browser script that runs when the
 * page's response arrives.
 */
namespace Welririx.UI.Web.Events
{
    /// <summary>Shows or hides one tab of a tab pane in the browser.</summary>
    public class CmdShowTab : Command
    {
        public string TabPaneID { get; private set; }
        public string TabID { get; private set; }
        public bool Visible { get; private set; }

        public CmdShowTab(string tabPaneID, string tabID, bool visible)
        {
            TabPaneID = tabPaneID;
            TabID = tabID;
            Visible = visible;
        }

        public override string ToScript()
        {
            // The flag passed is the inverse of Visible: pane "tp", tab "a" and Visible true give
            // wxCollapse('tp_tab_a',false);.
            return "wxCollapse(" + Quote(TabPaneID + "_tab_" + TabID) + "," + (Visible ? "false" : "true") + ");";
        }
    }
}
