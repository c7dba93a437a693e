using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>Tabs over pages: the current page shows; picking another raises its rule.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class TabPane : System.Web.UI.WebControls.WebControl
    {
        public TabPane() : base(HtmlTextWriterTag.Div) { }

        public List<TabPage> Pages
        {
            get { return Controls.OfType<TabPage>().ToList(); }
        }

        public TabPage Current
        {
            get { return Pages.FirstOrDefault(p => p.ID == (string)ViewState["Current"]) ?? Pages.FirstOrDefault(); }
            set { ViewState["Current"] = value != null ? value.ID : null; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            TabPage current = Current;
            writer.Write("<div class=\"wx-tabs\">");
            foreach (TabPage page in Pages.Where(p => p.Visible))
                writer.Write((page == current ? "<b>" : "") + "<a href=\"javascript:__doPostBack('wxrule','"
                    + HttpUtility.JavaScriptStringEncode(page.RuleId + "|" + page.ID + "|" + ID) + "')\">"
                    + HttpUtility.HtmlEncode(page.Title ?? page.ID) + "</a>" + (page == current ? "</b>" : "") + " ");
            writer.Write("</div>");
            if (current != null)
                current.RenderControl(writer);
        }
    }
}
