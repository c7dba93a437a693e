using System.Linq;
using System.Xml.Linq;

namespace Welririx.Core.ConfigurationNew.Derived.Billing
{
    /// <summary>The lists of links in a configuration ("Types" elements of "Links", each with an ID).</summary>
    public class LinksConfigElement
    {
        private readonly XElement m_Element;

        public LinksConfigElement(XElement element)
        {
            m_Element = element;
        }

        public LinksTypesConfigElement GetTypesElement(string id)
        {
            XElement types = m_Element == null ? null : m_Element.Elements("Types").FirstOrDefault(e => (string)e.Attribute("ID") == id);
            return types == null ? null : new LinksTypesConfigElement(types);
        }
    }
}
