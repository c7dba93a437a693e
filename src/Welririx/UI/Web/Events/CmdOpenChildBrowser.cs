/*
 * Emits a window.open call for Url in a new '_blank' window sized Width by Height; Url goes
 * through Quote and the sizes are written as plain integers.
 */
namespace Welririx.UI.Web.Events
{
    /// <summary>Opens an address in a new browser window.</summary>
    public class CmdOpenChildBrowser : Command
    {
        public string Url { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        public CmdOpenChildBrowser(string url, int width, int height)
        {
            Url = url;
            Width = width;
            Height = height;
        }

        public override string ToScript()
        {
            return "window.open(" + Quote(Url) + ",'_blank','width=" + Width + ",height=" + Height + "');";
        }
    }
}
