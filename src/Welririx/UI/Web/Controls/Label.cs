using System.Web.UI;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
    /// <summary>Text (HTML) on a view; with a ClickRuleId (or InfoViewer) it is a link that raises that rule.</summary>
    public class Label : System.Web.UI.WebControls.Label, IValueControl, IPostBackEventHandler
    {
        public string ClickRuleId
        {
            get { return (string)ViewState["ClickRuleId"]; }
            set { ViewState["ClickRuleId"] = value; }
        }

        /// <summary>The rule that the label's link opens an info viewer with, when it has no ClickRuleId.</summary>
        public string InfoViewer
        {
            get { return (string)ViewState["InfoViewer"]; }
            set { ViewState["InfoViewer"] = value; }
        }

        /// <summary>The text is HTML, shown as it is (a label's text always is).</summary>
        public bool SetInnerHtml { get; set; }
        public bool AllowInternalLineBreak { get; set; }

        /// <summary>The component property the label shows ("CompID.Property").</summary>
        public string Bind { get; set; }

        public object Value
        {
            get { return Text; }
            set { Text = Converter.CastToString(value); }
        }

        private string Rule
        {
            get { return string.IsNullOrEmpty(ClickRuleId) ? InfoViewer : ClickRuleId; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Rule))
                base.RenderContents(writer);
            else
                writer.Write("<a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, "click") + "\">" + Text + "</a>");
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            ((Page)Page).RaiseRule(ID, Rule, null);
        }
    }
}
