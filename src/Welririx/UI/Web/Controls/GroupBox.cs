/*
 * Renders a panel as an h3 title bar holding the encoded GroupBoxTitle and every descendant, at
 * any depth, whose ClientID is listed in HeaderButtons, followed by its other direct children. The
 * HeaderButtons getter stores an empty list in view state on first read, so items added to the
 * returned list go into that stored list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A box with a title bar; the controls whose client IDs HeaderButtons names show in the bar.</summary>
    public class GroupBox : System.Web.UI.WebControls.Panel
    {
        public string GroupBoxTitle
        {
            get { return (string)ViewState["GroupBoxTitle"]; }
            set { ViewState["GroupBoxTitle"] = value; }
        }

        public bool HasHeader { get; set; }
        public bool ShowBorder { get; set; }

        public List<string> HeaderButtons
        {
            get
            {
                List<string> buttons = ViewState["HeaderButtons"] as List<string>;
                if (buttons == null)
                    ViewState["HeaderButtons"] = buttons = new List<string>();
                return buttons;
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // Only controls with an explicit ID are matched, and matching is by ClientID, not ID.
            List<Control> header = AllControls(this).Where(c => c.ID != null && HeaderButtons.Contains(c.ClientID)).ToList();
            writer.Write("<h3 class=\"wx-title\">" + HttpUtility.HtmlEncode(GroupBoxTitle));
            foreach (Control button in header)
                button.RenderControl(writer);
            writer.Write("</h3>");
            // A direct child already written in the bar is skipped here.
            foreach (Control child in Controls)
                if (!header.Contains(child))
                    child.RenderControl(writer);
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in AllControls(child))
                    yield return inner;
            }
        }
    }
}
