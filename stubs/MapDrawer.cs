// Stand-in for the map drawer, the GIS map renderer of the larger product, which is not part of
// this program. It shows the map button (MapDrawerButton) that the viewer enables and disables,
// and no map.
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    public class MapDrawer : System.Web.UI.WebControls.WebControl
    {
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<input type=\"button\" id=\"" + ClientID + "_MapDrawerButton\" value=\"Map\" disabled=\"disabled\" />");
        }
    }
}
