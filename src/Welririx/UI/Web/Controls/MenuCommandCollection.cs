using System.Collections.Generic;

namespace Welririx.UI.Web.Controls
{
    /// <summary>The commands of a menu, in their order.</summary>
    public class MenuCommandCollection : List<MenuCommand>
    {
    }
}
