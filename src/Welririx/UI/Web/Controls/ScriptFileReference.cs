namespace Welririx.UI.Web.Controls
{
    /// <summary>A script or style sheet file that a page includes, by its address and its product.</summary>
    public class ScriptFileReference
    {
        public string Path { get; private set; }
        public string Product { get; private set; }

        public ScriptFileReference(string path, string product)
        {
            Path = path;
            Product = product;
        }
    }
}
