using System.Xml.Linq;
using Welririx.Core.ConfigurationNew.Derived.Core;

namespace Welririx.Core.ConfigurationNew.Derived.Billing
{
    /// <summary>The Billing product's configuration (App_Data/Billing.config).</summary>
    public class BillingConfig
    {
        public ConfigElement Config { get; private set; }

        /// <summary>The limits of bulk operations; null when the file has no MaximumRecords.</summary>
        public MaximumRecordsElement MaximumRecords { get; private set; }

        public BillingConfig(XElement root)
        {
            Config = new ConfigElement(root);
            XElement max = root.Element("MaximumRecords");
            if (max != null)
                MaximumRecords = new MaximumRecordsElement(max);
        }
    }
}
