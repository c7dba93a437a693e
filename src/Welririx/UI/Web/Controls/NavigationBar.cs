/*
 * A div that writes up to three buttons, Previous, Next and Clear, each only when its rule ID is
 * set; a click posts back under the target "wxrule".
 */
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>The previous, next and clear buttons of an info viewer, each raising its rule.</summary>
    public class NavigationBar : System.Web.UI.WebControls.WebControl
    {
        public NavigationBar() : base(HtmlTextWriterTag.Div) { }

        public string PreviousRuleId { get; set; }
        public string NextRuleId { get; set; }
        public string ClearRuleId { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RenderButton(writer, "btnViewPrev", "Previous", PreviousRuleId);
            RenderButton(writer, "btnViewNext", "Next", NextRuleId);
            RenderButton(writer, "btnViewClear", "Clear", ClearRuleId);
        }

        private void RenderButton(HtmlTextWriter writer, string id, string text, string rule)
        {
            if (string.IsNullOrEmpty(rule))
                return;
            // For example, rule NextRecord on a bar with ID nav posts "NextRecord||nav": the empty
            // middle field means the rule gets no arguments, and nav is its source.
            writer.Write("<input type=\"button\" id=\"" + ClientID + "_" + id + "\" value=\"" + text + "\" onclick=\"__doPostBack('wxrule','"
                + HttpUtility.JavaScriptStringEncode(rule + "||" + ID) + "')\" /> ");
        }
    }
}
