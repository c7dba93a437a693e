using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Welririx.Core.ConfigurationNew.Derived.Core
{
    /// <summary>A configured list of types, such as the account statuses.</summary>
    public class TypesConfigElement
    {
        public List<TypeConfigElement> Types { get; private set; }

        public TypesConfigElement(XElement element)
        {
            Types = element.Elements("Type").Select(e => new TypeConfigElement(e)).ToList();
        }
    }
}
