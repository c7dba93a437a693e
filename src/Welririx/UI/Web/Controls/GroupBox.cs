using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A framed, titled box around controls.</summary>
    [ParseChildren(false)]
    public class GroupBox : System.Web.UI.WebControls.WebControl
    {
        public GroupBox() : base(HtmlTextWriterTag.Fieldset) { }

        public string Title { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(Title))
                writer.Write("<legend>" + HttpUtility.HtmlEncode(Title) + "</legend>");
            base.RenderContents(writer);
        }
    }
}
