namespace Welririx.UI.Web
{
    /// <summary>An applet that another applet opens (a popup), and that closes back to it.</summary>
    public class ChildVisualApplet : VisualApplet
    {
    }
}
