using Welririx.Core;

namespace Welririx.UI.Web
{
    /// <summary>An applet that another applet opens (a popup), and that closes back to it.</summary>
    public class ChildVisualApplet : VisualApplet
    {
        /// <summary>Opens the view for what the parent hands over (a key, a list of keys).</summary>
        public virtual Result InitView(object args)
        {
            return InitView();
        }
    }
}
