using System.Linq;
using System.Xml.Linq;

namespace Welririx.Core.ConfigurationNew.Derived.Billing
{
    /// <summary>A configured list of links, such as the viewer's quick links.</summary>
    public class LinksTypesConfigElement
    {
        private readonly XElement m_Element;

        public LinksTypesConfigElement(XElement element)
        {
            m_Element = element;
        }

        /// <summary>The link of a name; one with no settings when the list has none of that name.</summary>
        public LinksTypeConfigElement GetTypeElement(string name)
        {
            return new LinksTypeConfigElement(m_Element.Elements("Type").FirstOrDefault(e => (string)e.Attribute("Name") == name));
        }
    }
}
