/*
 * Emits a wxSetTitle call with the group's ID and its new title, both passed through Quote, so the
 * browser replaces the title it shows for that group.
 */
namespace Welririx.UI.Web.Events
{
    /// <summary>Changes the title of a group in the browser.</summary>
    public class CmdSetGroupTitle : Command
    {
        public string GroupID { get; private set; }
        public string Title { get; private set; }

        public CmdSetGroupTitle(string groupID, string title)
        {
            GroupID = groupID;
            Title = title;
        }

        public override string ToScript()
        {
            return "wxSetTitle(" + Quote(GroupID) + "," + Quote(Title) + ");";
        }
    }
}
