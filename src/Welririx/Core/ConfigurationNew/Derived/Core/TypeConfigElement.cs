using System.Xml.Linq;

namespace Welririx.Core.ConfigurationNew.Derived.Core
{
    /// <summary>One configured type: its ID (the stored code) and its Value (the text shown).</summary>
    public class TypeConfigElement
    {
        public string ID { get; private set; }
        public string Value { get; private set; }

        public TypeConfigElement(XElement element)
        {
            ID = (string)element.Attribute("ID");
            Value = (string)element.Attribute("Value");
        }
    }
}
