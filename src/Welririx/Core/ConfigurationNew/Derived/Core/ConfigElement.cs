/*
 * Wraps a product configuration's root in readers for its Items type lists, Links lists and
 * MaxRecords limit.
 */
using System.Xml.Linq;
using Welririx.Core.ConfigurationNew.Derived.Billing;

namespace Welririx.Core.ConfigurationNew.Derived.Core
{
    /// <summary>The root element of a product's configuration file.</summary>
    public class ConfigElement
    {
        public ItemsConfigElement Items { get; private set; }
        public LinksConfigElement Links { get; private set; }
        public MaxRecordsConfigElement MaxRecords { get; private set; }

        public ConfigElement(XElement root)
        {
            // Absent Items or Links pass null, and their lookups then return null.
            Items = new ItemsConfigElement(root.Element("Items"));
            Links = new LinksConfigElement(root.Element("Links"));
            // An absent MaxRecords becomes an empty element, so the limit reads 0 rather than
            // failing on null.
            MaxRecords = new MaxRecordsConfigElement(root.Element("MaxRecords") ?? new XElement("MaxRecords"));
        }
    }
}
