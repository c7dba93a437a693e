using System.Xml.Linq;

namespace Welririx.Core.ConfigurationNew.Derived.Core
{
    /// <summary>How many rows a list loads at most when it is not paged.</summary>
    public class MaxRecordsConfigElement
    {
        public int MaxUnPagedRecordLoad { get; private set; }

        public MaxRecordsConfigElement(XElement element)
        {
            MaxUnPagedRecordLoad = (int?)element.Attribute("MaxUnPagedRecordLoad") ?? 0;
        }
    }
}
