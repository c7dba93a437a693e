using System.Web;
using System.Web.UI;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
    /// <summary>Text on a view; with a ClickRuleId it is a link that raises that rule.</summary>
    public class Label : System.Web.UI.WebControls.Label, IValueControl, IPostBackEventHandler
    {
        public string ClickRuleId { get; set; }

        public object Value
        {
            get { return Text; }
            set { Text = Converter.CastToString(value); }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(ClickRuleId))
                base.RenderContents(writer);
            else
                writer.Write("<a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, "click") + "\">" + HttpUtility.HtmlEncode(Text) + "</a>");
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            ((Page)Page).RaiseRule(ID, ClickRuleId, null);
        }
    }
}
