namespace Welririx.UI.Web.Controls
{
    /// <summary>A tile of the viewer's panels: a colour group area.</summary>
    public class ipsTilePanelItem : ColorGroupArea
    {
    }
}
