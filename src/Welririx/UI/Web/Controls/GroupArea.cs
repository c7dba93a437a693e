using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A titled area that groups controls.</summary>
    public class GroupArea : System.Web.UI.WebControls.Panel
    {
        public enum AutoLayoutStyle
        {
            Layout,
            Rows,
            Vertical,
            RowOrientationItemsTopAligned
        }

        public string Title
        {
            get { return (string)ViewState["Title"]; }
            set { ViewState["Title"] = value; }
        }

        public string IconUrl
        {
            get { return (string)ViewState["IconUrl"]; }
            set { ViewState["IconUrl"] = value; }
        }

        public bool FollowsRightEdge { get; set; }
        public AutoLayoutStyle LayoutStyle { get; set; }
        public bool DebugShowTableLines { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(Title))
                writer.Write("<h3>" + HttpUtility.HtmlEncode(Title) + "</h3>");
            base.RenderContents(writer);
        }
    }
}
