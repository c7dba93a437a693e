using System.Xml.Linq;

namespace Welririx.Core.ConfigurationNew.Derived.Core
{
    /// <summary>The root element of a product's configuration file.</summary>
    public class ConfigElement
    {
        public ItemsConfigElement Items { get; private set; }

        public ConfigElement(XElement root)
        {
            Items = new ItemsConfigElement(root.Element("Items"));
        }
    }
}
