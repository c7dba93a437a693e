using System.Xml.Linq;

namespace Welririx.Core.ConfigurationNew.Derived.Billing
{
    /// <summary>How many records a bulk operation may take at once; 0 is no limit.</summary>
    public class MaximumRecordsElement
    {
        public int BulkUpdates { get; private set; }
        public int ServiceRequests { get; private set; }

        public MaximumRecordsElement(XElement element)
        {
            BulkUpdates = (int?)element.Attribute("BulkUpdates") ?? 0;
            ServiceRequests = (int?)element.Attribute("ServiceRequests") ?? 0;
        }
    }
}
