using System.Linq;
using System.Xml.Linq;

namespace Welririx.Core.ConfigurationNew.Derived.Core
{
    /// <summary>The lists of types in a configuration ("Types" elements, each with an ID).</summary>
    public class ItemsConfigElement
    {
        private readonly XElement m_Element;

        public ItemsConfigElement(XElement element)
        {
            m_Element = element;
        }

        /// <summary>The list of types of an ID, or null when the configuration has none.</summary>
        public TypesConfigElement GetTypesElement(string id)
        {
            XElement types = m_Element == null ? null : m_Element.Elements("Types").FirstOrDefault(e => (string)e.Attribute("ID") == id);
            return types == null ? null : new TypesConfigElement(types);
        }
    }
}
