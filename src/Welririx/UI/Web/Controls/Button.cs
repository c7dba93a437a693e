/*
 * Renders either a plain ASP.NET submit button or, when ContextMenu holds commands, a span of
 * links, one per command, each posting back that command's rule together with the button's ID. The
 * rule id and the menu are kept in view state, so they are still there after a postback.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A button that raises the applet rule named by ClickRuleId; with a context menu,
    /// each of its commands raises its own rule.</summary>
    public class Button : System.Web.UI.WebControls.Button
    {
        public string ClickRuleId
        {
            // The value is read from view state, so a rule set when the page is first built is
            // still there on later postbacks.
            get { return (string)ViewState["ClickRuleId"]; }
            set { ViewState["ClickRuleId"] = value; }
        }

        public string ButtonText
        {
            get { return Text; }
            set { Text = value; }
        }

        public string TooltipText
        {
            get { return ToolTip; }
            set { ToolTip = value; }
        }

        public string UpImageUrl { get; set; }
        public string OverImageUrl { get; set; }
        public string DownImageUrl { get; set; }
        public string ButtonCssClass
        {
            get { return CssClass; }
            set { CssClass = value; }
        }

        public List<MenuCommand> ContextMenu
        {
            get
            {
                // The first read creates the list and stores it in view state. Commands added to
                // the returned list therefore travel with the view state.
                List<MenuCommand> menu = ViewState["ContextMenu"] as List<MenuCommand>;
                if (menu == null)
                    ViewState["ContextMenu"] = menu = new List<MenuCommand>();
                return menu;
            }
        }

        /// <summary>The menu goes with the view state, though it was filled before the button was added.</summary>
        protected override object SaveViewState()
        {
            if (ViewState["ContextMenu"] != null)
                ViewState.SetItemDirty("ContextMenu", true);
            return base.SaveViewState();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // An empty caption falls back to the tooltip, or to the ID when there is no tooltip.
            if (string.IsNullOrEmpty(Text))
                Text = ToolTip ?? ID;
            if (ContextMenu.Count == 0)
            {
                base.Render(writer);
                return;
            }
            // This branch runs only when there are menu commands: the caption becomes a label and
            // each command becomes a link.
            writer.Write("<span class=\"wx-menu\" id=\"" + ClientID + "\">" + HttpUtility.HtmlEncode(Text) + ":");
            // Each link posts back with the event target 'wxrule' and an argument of the form
            // "RuleId||ID", for example "Approve||btnAct". The argument is escaped for a
            // JavaScript string.
            foreach (MenuCommand command in ContextMenu)
                writer.Write(" <a href=\"javascript:__doPostBack('wxrule','" + HttpUtility.JavaScriptStringEncode(command.RuleId + "||" + ID) + "')\">"
                    + HttpUtility.HtmlEncode(command.Text) + "</a>");
            writer.Write("</span>");
        }

        protected override void OnClick(EventArgs e)
        {
            // The cast requires the button to sit on a Welririx Controls.Page.
            base.OnClick(e);
            ((Page)Page).RaiseRule(ID, ClickRuleId, null);
        }
    }
}
