/*
 * Renders a group area with an h3 title bar. The bar holds a colour class, an optional icon, the
 * title and the children named in HeaderButtonStrings; every other child renders below the bar.
 */
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A group area with a coloured title bar and buttons in its header (HeaderButtonStrings
    /// names them by ID, comma-separated).</summary>
    public class ColorGroupArea : GroupArea
    {
        public enum TitleBarColor
        {
            Blue,
            Green,
            Violet,
            Red,
            Gray
        }

        public TitleBarColor TitleColor
        {
            // When no colour has been set, the bar is Blue.
            get { return (TitleBarColor)(ViewState["TitleColor"] ?? TitleBarColor.Blue); }
            set { ViewState["TitleColor"] = value; }
        }

        public string HeaderButtonStrings
        {
            // When unset this is an empty string, never null. Splitting it gives one blank entry,
            // which RenderContents filters out.
            get { return (string)ViewState["HeaderButtonStrings"] ?? ""; }
            set { ViewState["HeaderButtonStrings"] = value; }
        }

        public int HeaderButtonOffset { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // Entries are trimmed and blanks dropped, so "btnAdd, ,btnEdit" yields btnAdd and
            // btnEdit.
            string[] header = HeaderButtonStrings.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
            // The colour name is lower-cased into the class, so Violet gives "wx-violet".
            writer.Write("<h3 class=\"wx-title wx-" + TitleColor.ToString().ToLowerInvariant() + "\">");
            if (!string.IsNullOrEmpty(IconUrl))
                writer.Write("<img src=\"" + HttpUtility.HtmlAttributeEncode(ResolveUrl("~/Images/" + IconUrl)) + "\" alt=\"\" /> ");
            writer.Write(HttpUtility.HtmlEncode(Title));
            // Header buttons render in the order of Controls, not the order of the names in the
            // list.
            foreach (Control button in Controls.Cast<Control>().Where(c => header.Contains(c.ID)))
                button.RenderControl(writer);
            writer.Write("</h3>");
            foreach (Control child in Controls.Cast<Control>().Where(c => !header.Contains(c.ID)))
                child.RenderControl(writer);
        }
    }
}
