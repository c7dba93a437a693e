using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
    /// <summary>
    /// Builds controls into a view at run time: labels (links when they name a rule), text
    /// templates, buttons, group areas and user control containers, each added to the current
    /// parent (the root given, or the control that SetParent names). The page keeps what was
    /// built for the requests that follow.
    /// </summary>
    public class DynamicGUI
    {
        public enum ControlAlignment
        {
            None,
            Left,
            Right,
            right = Right,
            Center
        }

        private readonly Control m_Root;
        private Control m_Parent;

        public DynamicGUI(Control root)
        {
            m_Root = root;
            m_Parent = root;
        }

        /// <summary>Makes the control of an ID (within the root) the parent of what is added next.</summary>
        public void SetParent(string id)
        {
            m_Parent = m_Root.ID == id ? m_Root : Find(m_Root, id) ?? m_Parent;
        }

        public void SetToDefaultParent()
        {
            m_Parent = m_Root;
        }

        private static Control Find(Control parent, string id)
        {
            foreach (Control child in parent.Controls)
            {
                if (child.ID == id)
                    return child;
                Control found = Find(child, id);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Adds a control to the current parent, in place of one of the same ID.</summary>
        private Result Add(Control control)
        {
            Control old = m_Parent.Controls.Cast<Control>().FirstOrDefault(c => c.ID != null && c.ID == control.ID);
            if (old != null)
            {
                int index = m_Parent.Controls.IndexOf(old);
                m_Parent.Controls.Remove(old);
                m_Parent.Controls.AddAt(index, control);
            }
            else
                m_Parent.Controls.Add(control);
            return Result.Success;
        }

        /// <summary>A label; with a rule and p_bIsLink it is a link that raises the rule.</summary>
        public Result AddLabel(string id, string text, string rule = "", bool p_bIsLink = false,
            ControlAlignment alignment = ControlAlignment.None, bool p_bEncodeLabelText = false, int width = 0, string toolTip = "")
        {
            Label label = new Label { ID = id, Text = p_bEncodeLabelText ? HttpUtility.HtmlEncode(text) : text, ToolTip = toolTip };
            if (p_bIsLink && !string.IsNullOrEmpty(rule))
                label.ClickRuleId = rule;
            if (alignment != ControlAlignment.None)
                label.Style["float"] = alignment == ControlAlignment.Center ? "none" : alignment.ToString().ToLowerInvariant();
            if (width > 0)
                label.Width = Unit.Pixel(width);
            return Add(label);
        }

        /// <summary>A label placed by width and alignment: (id, text, encode, tool tip, rule, link, width, alignment, unused).</summary>
        public Result AddLabel(string id, string text, bool p_bEncodeLabelText, string toolTip, string rule, bool p_bIsLink, int width, int alignment, int height)
        {
            return AddLabel(id, text, rule, p_bIsLink, (ControlAlignment)alignment, p_bEncodeLabelText, width, toolTip);
        }

        public Result AddTextTemplate(string id, string template, int width, bool p_bShowIcon, string iconUrl = null)
        {
            TextTemplate textTemplate = new TextTemplate { ID = id, Template = template, IconUrl = p_bShowIcon ? iconUrl : null };
            if (width > 0)
                textTemplate.Width = Unit.Pixel(width);
            return Add(textTemplate);
        }

        public Result AddButton(Button button)
        {
            return Add(button);
        }

        /// <summary>Adds a button at a column and row of the current parent group area.</summary>
        public Result AddButton(Button button, int column, int row)
        {
            GroupArea area = m_Parent as GroupArea;
            if (area == null)
                return Add(button);
            area.PositionedControls.AddAtPosition(button, column, row);
            return Result.Success;
        }

        public Result AddColorGroupArea(ColorGroupArea groupArea)
        {
            return Add(groupArea);
        }

        public Result AddGroupArea(GroupArea groupArea)
        {
            return Add(groupArea);
        }

        public Result AddGroupArea(string id, string title, string iconUrl)
        {
            return Add(new GroupArea { ID = id, Title = title, IconUrl = iconUrl });
        }

        public Result AddUserContrlContainer(UserControlContainer container)
        {
            return Add(container);
        }

        public Result AddBlankLine()
        {
            return Add(new LiteralControl("<br />"));
        }
    }
}
