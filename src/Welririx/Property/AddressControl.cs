namespace Welririx.Property
{
    /// <summary>The address area of a page: the markup places it and gives it its content.</summary>
    public class AddressControl : System.Web.UI.WebControls.Panel
    {
    }
}
