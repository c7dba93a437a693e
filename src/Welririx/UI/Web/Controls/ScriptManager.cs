using System.Collections.Generic;

namespace Welririx.UI.Web.Controls
{
    /// <summary>The files that a page includes: scripts, and style sheets (.css).</summary>
    public class ScriptManager
    {
        public List<ScriptFileReference> Includes { get; private set; }

        public ScriptManager()
        {
            Includes = new List<ScriptFileReference>();
        }
    }
}
