using System.Web;
using System.Web.UI;
using Welririx.UI.Web.Controls;

namespace Welririx.Property
{
    /// <summary>Shows the address that Bind names from a component of the applet's CompList
    /// ("Account.Address"): its street and city.</summary>
    public class AddressControl : System.Web.UI.WebControls.WebControl
    {
        public AddressControl() : base(HtmlTextWriterTag.Span) { }

        public string Bind { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            UI.Web.Controls.Page page = Page as UI.Web.Controls.Page;
            object component = page == null || page.Applet == null || string.IsNullOrEmpty(Bind) ? null
                : page.Applet.CompList.GetByID(Bind.Split('.')[0]);
            object address = component == null ? null : GridState.PropertyPath(component, Bind);
            if (address == null)
                return;
            string street = Core.Converter.CastToString(GridState.PropertyPath(address, "Address.Street"));
            string city = Core.Converter.CastToString(GridState.PropertyPath(address, "Address.City"));
            writer.Write(HttpUtility.HtmlEncode(string.Join(", ", new[] { street, city }).Trim(' ', ',')));
        }
    }
}
