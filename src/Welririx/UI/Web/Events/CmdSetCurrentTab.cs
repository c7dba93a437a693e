namespace Welririx.UI.Web.Events
{
    /// <summary>Makes one tab of a tab pane the shown one.</summary>
    public class CmdSetCurrentTab : Command
    {
        public string TabPaneID { get; private set; }
        public string Tab { get; private set; }

        public CmdSetCurrentTab(string tabPaneID, string tab)
        {
            TabPaneID = tabPaneID;
            Tab = tab;
        }

        public override string ToScript()
        {
            return "wxShowTab(" + Quote(TabPaneID) + "," + Quote(Tab) + ");";
        }
    }
}
