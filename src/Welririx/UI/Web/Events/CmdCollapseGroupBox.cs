/*
 * Produces a wxCollapse call with the quoted group ID and a literal true or false, so the browser
 * collapses the box when Collapse is true and expands it otherwise.
 */
namespace Welririx.UI.Web.Events
{
    /// <summary>Collapses or expands a group box.</summary>
    public class CmdCollapseGroupBox : Command
    {
        public string GroupID { get; private set; }
        public bool Collapse { get; private set; }

        public CmdCollapseGroupBox(string groupID, bool collapse)
        {
            GroupID = groupID;
            Collapse = collapse;
        }

        public override string ToScript()
        {
            return "wxCollapse(" + Quote(GroupID) + "," + (Collapse ? "true" : "false") + ");";
        }
    }
}
