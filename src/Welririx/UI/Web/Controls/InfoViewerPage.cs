using System;
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>The page of an info viewer: an applet's page with a header title.</summary>
    public class InfoViewerPage : Page
    {
        public string HeaderTitle { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!string.IsNullOrEmpty(HeaderTitle) && Form != null)
                Form.Controls.AddAt(0, new LiteralControl("<h1>" + HttpUtility.HtmlEncode(HeaderTitle) + "</h1>"));
        }
    }
}
