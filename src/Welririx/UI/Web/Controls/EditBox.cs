/*
 * A text box used as a search field that can raise two rules. A change rule fires through an
 * automatic postback when the text changes. A popup rule fires through an extra "..." button that
 * posts back with the argument "popup". Its trimmed text becomes a search operative on Bind,
 * compared with Operator.
 */
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A text box. With a PopupRuleId it shows a button that raises that rule.</summary>
    public class EditBox : System.Web.UI.WebControls.TextBox, ISearchField, IPostBackEventHandler
    {
        public string Bind { get; set; }
        public ComparisonOperator Operator { get; set; }
        public string PopupRuleId { get; set; }

        /// <summary>The rule raised when the user changes the text (the box posts back at once).</summary>
        public string ChangeRuleId
        {
            get { return m_ChangeRuleId; }
            // Setting a rule turns AutoPostBack on and clearing it turns it off, so the box posts
            // back on edit only while a rule exists.
            set { m_ChangeRuleId = value; AutoPostBack = !string.IsNullOrEmpty(value); }
        }

        private string m_ChangeRuleId;

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // This runs when ASP.NET finds the posted text differs from the kept text. The base
            // call lets TextChanged handlers run before the rule.
            if (!string.IsNullOrEmpty(ChangeRuleId))
                ((Page)Page).RaiseRule(ID, ChangeRuleId, null);
        }

        public enum TextFormats
        {
            None,
            Currency,
            Date,
            ShortDate,
            Time
        }

        public TextFormats FormatType { get; set; }
        public int DecimalPlaces { get; set; }
        public bool Required { get; set; }
        public string LabelText { get; set; }
        public string LabelBind { get; set; }
        public string LabelTip { get; set; }
        public string EditAreaTip { get; set; }
        public string Moniker { get; set; }
        public System.Web.UI.WebControls.Unit LabelOffset { get; set; }
        public string Top { get; set; }
        public string Left { get; set; }

        /// <summary>Shows the popup button, which raises PopupRuleId.</summary>
        public bool HasPopupButton { get; set; }

        public EditBox()
        {
            // Operator starts as StartsWith; any other comparison must be set explicitly.
            Operator = ComparisonOperator.StartsWith;
        }

        public object Value
        {
            get { return Text; }
            // Values the business layer counts as null show as an empty box rather than as their
            // text.
            set { Text = Core.Business.BusinessComponent.IsNull(value) ? "" : Converter.CastToString(value); }
        }

        public DBOperativeCollection GetOperatives(string family)
        {
            DBOperativeCollection ops = new DBOperativeCollection();
            // Whitespace-only text adds no operative. Otherwise the trimmed text is compared, so "
            // Sm " searches for "Sm".
            if (Text.Trim().Length > 0)
                ops.Add(new IDOperativeByCommonID(family, Bind, Operator, Text.Trim()));
            return ops;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(LabelText))
                writer.Write("<label for=\"" + ClientID + "\">" + System.Web.HttpUtility.HtmlEncode(LabelText) + "</label> ");
            base.Render(writer);
            // The button appears whenever PopupRuleId is set, whatever HasPopupButton holds. A
            // click posts back to this control with "popup".
            if (!string.IsNullOrEmpty(PopupRuleId))
                writer.Write("<input type=\"button\" value=\"...\" onclick=\"" + Page.ClientScript.GetPostBackEventReference(this, "popup") + "\" />");
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            // Any argument other than "popup" is ignored.
            if (eventArgument == "popup")
                ((Page)Page).RaiseRule(ID, PopupRuleId, null);
        }
    }
}
