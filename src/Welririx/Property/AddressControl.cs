using System.Web;
using System.Web.UI;
using Welririx.Core;

namespace Welririx.Property
{
    /// <summary>Shows the address that its Bind names (such as "Account.Address.Street").</summary>
    public class AddressControl : System.Web.UI.WebControls.WebControl, Welririx.UI.Web.Controls.IValueControl
    {
        public AddressControl() : base(HtmlTextWriterTag.Div) { }

        public string Bind { get; set; }

        public object Value
        {
            get { return ViewState["Value"]; }
            set { ViewState["Value"] = value; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write(HttpUtility.HtmlEncode(Converter.CastToString(Value)));
        }
    }
}
