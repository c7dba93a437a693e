using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A line of text whose Template places its child controls: "{0} of {1}" shows the
    /// first child, " of ", then the second; "{img:X.gif}" shows an image. An icon may lead the line.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class TextTemplate : System.Web.UI.WebControls.WebControl
    {
        public TextTemplate() : base(HtmlTextWriterTag.Div) { }

        public string Template
        {
            get { return (string)ViewState["Template"] ?? ""; }
            set { ViewState["Template"] = value; }
        }

        public string IconUrl
        {
            get { return (string)ViewState["IconUrl"]; }
            set { ViewState["IconUrl"] = value; }
        }

        public bool AllowInternalLineBreak { get; set; }
        public bool AllowVerticalExpansion { get; set; }

        /// <summary>The labels that the template places, in order; one added here becomes a child.</summary>
        public ChildControlCollection<Label> Labels
        {
            get { return new ChildControlCollection<Label>(this); }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(IconUrl))
                writer.Write("<img src=\"" + HttpUtility.HtmlAttributeEncode(ResolveUrl("~/Images/" + IconUrl)) + "\" alt=\"\" /> ");
            List<Control> children = Controls.Cast<Control>().Where(c => c.ID != null).ToList();
            string[] parts = Regex.Split(Template, @"(\{\d+\}|\{img:[^}]+\})");
            foreach (string part in parts)
            {
                Match index = Regex.Match(part, @"^\{(\d+)\}$");
                Match image = Regex.Match(part, @"^\{img:([^}]+)\}$");
                if (image.Success)
                    writer.Write("<img src=\"" + HttpUtility.HtmlAttributeEncode(ResolveUrl("~/Images/" + image.Groups[1].Value)) + "\" alt=\"\" />");
                else if (!index.Success)
                    writer.Write(HttpUtility.HtmlEncode(part));
                else if (int.Parse(index.Groups[1].Value) < children.Count)
                    children[int.Parse(index.Groups[1].Value)].RenderControl(writer);
            }
        }
    }
}
