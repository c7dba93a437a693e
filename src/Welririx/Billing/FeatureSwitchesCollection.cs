using System.Linq;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The feature switches of billing, read once on first use; a feature without a switch is off.</summary>
    public class FeatureSwitchesCollection : BusinessCollection<FeatureSwitch, IFeatureSwitch>, IFeatureSwitchesCollection
    {
        private bool m_Loaded;

        public bool IsActivated(BillingFeatureSwitches feature)
        {
            if (!m_Loaded)
            {
                Load();
                m_Loaded = true;
            }
            return this.Any(s => s.Name == feature.ToString() && s.IsActivated);
        }
    }
}
