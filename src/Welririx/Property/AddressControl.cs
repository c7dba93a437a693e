using System.Web;
using System.Web.UI;
using Welririx.UI.Web.Controls;

namespace Welririx.Property
{
    /// <summary>The address area of a page: the markup places it and gives it its content. With a Bind
    /// ("Account.Address") it shows the street and city of that address of a component of the applet's CompList.</summary>
    public class AddressControl : System.Web.UI.WebControls.Panel
    {
        public string Bind { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            UI.Web.Controls.Page page = Page as UI.Web.Controls.Page;
            object component = page == null || page.Applet == null || string.IsNullOrEmpty(Bind) ? null
                : page.Applet.CompList.GetByID(Bind.Split('.')[0]);
            object address = component == null ? null : GridState.PropertyPath(component, Bind);
            if (address != null)
            {
                string street = Core.Converter.CastToString(GridState.PropertyPath(address, "Address.Street"));
                string city = Core.Converter.CastToString(GridState.PropertyPath(address, "Address.City"));
                writer.Write(HttpUtility.HtmlEncode(string.Join(", ", new[] { street, city }).Trim(' ', ',')));
            }
            base.RenderContents(writer);
        }
    }
}
