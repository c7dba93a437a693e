using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A titled area that groups controls.</summary>
    public class GroupArea : System.Web.UI.WebControls.Panel
    {
        public string Title { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(Title))
                writer.Write("<h3>" + HttpUtility.HtmlEncode(Title) + "</h3>");
            base.RenderContents(writer);
        }
    }
}
