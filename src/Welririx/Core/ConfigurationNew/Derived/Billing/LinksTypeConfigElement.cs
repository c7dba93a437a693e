using System.Xml.Linq;
using Welririx.Core.Business;

namespace Welririx.Core.ConfigurationNew.Derived.Billing
{
    /// <summary>One configured link: its name, the rule it raises, the property and value that
    /// decide whether it shows, the query that must find rows, its access id and licence.</summary>
    public class LinksTypeConfigElement
    {
        public string Name { get; private set; }
        public string Method { get; private set; }
        public string Property { get; private set; }
        public string Value { get; private set; }
        public string Query { get; private set; }
        public string License { get; private set; }
        public int AccessID { get; private set; }

        public LinksTypeConfigElement(XElement element)
        {
            AccessID = NullDefault.IntDefault;
            if (element == null)
                return;
            Name = (string)element.Attribute("Name");
            Method = (string)element.Attribute("Method");
            Property = (string)element.Attribute("Property");
            Value = (string)element.Attribute("Value");
            Query = (string)element.Attribute("Query");
            License = (string)element.Attribute("License");
            AccessID = (int?)element.Attribute("AccessID") ?? NullDefault.IntDefault;
        }
    }
}
