/*
 * Builds a data: URL from ContentType and the base64 of Data, then either clicks a temporary
 * download link named FileName or opens the URL in a new window of Width by Height.
 */
using System;

namespace Welririx.UI.Web.Events
{
    /// <summary>Hands the browser a file's data to open or save.</summary>
    public class CmdDownloadAttachment : Command
    {
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public bool ShowOpenSaveDialog { get; set; }
        public byte[] Data { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public override string ToScript()
        {
            // Null Data gives an empty payload instead of an exception.
            string url = "data:" + ContentType + ";base64," + Convert.ToBase64String(Data ?? new byte[0]);
            if (ShowOpenSaveDialog)
                return "var a=document.createElement('a');a.href=" + Quote(url) + ";a.download=" + Quote(FileName) + ";document.body.appendChild(a);a.click();";
            return "window.open(" + Quote(url) + ",'_blank','width=" + Width + ",height=" + Height + "');";
        }
    }
}
