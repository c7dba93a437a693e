using System;
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>The page of an info viewer: an applet's page with a header title.</summary>
    public class InfoViewerPage : Page
    {
        public string HeaderTitle { get; set; }

        /// <summary>After the view state is saved: the form's controls keep the places that their view state names.</summary>
        protected override void OnSaveStateComplete(EventArgs e)
        {
            base.OnSaveStateComplete(e);
            if (!string.IsNullOrEmpty(HeaderTitle) && Form != null)
                Form.Controls.AddAt(0, new LiteralControl("<h1>" + HttpUtility.HtmlEncode(HeaderTitle) + "</h1>"));
        }
    }
}
