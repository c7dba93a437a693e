/*
 * Declares the billing feature switches. IsActivated says whether the feature for one
 * BillingFeatureSwitches value is switched on.
 */
using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The feature switches of billing.</summary>
    public interface IFeatureSwitchesCollection : IComponentCollection, IEnumerable<IFeatureSwitch>
    {
        bool IsActivated(BillingFeatureSwitches feature);
    }
}
