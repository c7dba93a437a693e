/*
 * Emits a window.open call for Url in a '_blank' window of Width by Height that the user can
 * resize and scroll.
 */
namespace Welririx.UI.Web.Events
{
    /// <summary>Opens an applet's view in a new browser window.</summary>
    public class CmdOpenWindow : Command
    {
        public string Url { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public bool Modal { get; private set; }

        public CmdOpenWindow(string url, int width, int height, bool modal)
        {
            Url = url;
            Width = width;
            Height = height;
            Modal = modal;
        }

        public override string ToScript()
        {
            // Adds resizable and scrollbars to the feature string, beyond the width and height
            // that a child browser gets.
            return "window.open(" + Quote(Url) + ",'_blank','width=" + Width + ",height=" + Height + ",resizable=yes,scrollbars=yes');";
        }
    }
}
