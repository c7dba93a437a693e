using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A box that shows the HTML an applet puts into it.</summary>
    public class SubProcessBox : System.Web.UI.WebControls.WebControl
    {
        public SubProcessBox() : base(HtmlTextWriterTag.Div) { }

        public string Inner
        {
            get { return (string)ViewState["Inner"]; }
            set { ViewState["Inner"] = value; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write(Inner);
        }
    }
}
