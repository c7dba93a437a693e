/*
 * Renders a strip of links for the visible TabPage children, then the content of only the current
 * page. The current page is the one whose ID equals Value, or the first page when none matches.
 * Value is read once from the page's kept values under the pane's ID; after that, only the field
 * holds it. Each link posts back 'wxrule' with the page's RuleId, the page ID and the pane ID,
 * joined by '|'.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>Tabs over pages: the current page shows; picking another raises its rule. The current
    /// page's ID is the pane's value, kept with the applet's state as the values of the other controls.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class TabPane : System.Web.UI.WebControls.WebControl, IValueControl
    {
        private string m_Current;
        /// <summary>
        /// Set once Value has been loaded or assigned, so KeptValue is not read again and an
        /// assigned value is not overwritten by it.
        /// </summary>
        private bool m_Read;

        public TabPane() : base(HtmlTextWriterTag.Div) { }

        public List<TabPage> Pages
        {
            get { return Controls.OfType<TabPage>().ToList(); }
        }

        public TabPage Current
        {
            get { return Pages.FirstOrDefault(p => p.ID == (string)Value) ?? Pages.FirstOrDefault(); }
            set { Value = value != null ? value.ID : null; }
        }

        public object Value
        {
            get
            {
                Page page = Page as Page;
                if (!m_Read && page != null)
                {
                    m_Current = page.KeptValue(ID) as string;
                    m_Read = true;
                }
                return m_Current;
            }
            set
            {
                m_Current = value as string;
                m_Read = true;
            }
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
            // With no TabPage children, Current is null and only the empty tab strip is written.
            if (current != null)
                current.RenderControl(writer);
        }
    }
}
