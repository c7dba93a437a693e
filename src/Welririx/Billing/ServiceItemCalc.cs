using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A calculation of a service item: the feature (the kind of asset) it is calculated from.</summary>
    public class ServiceItemCalc : BusinessComponent, IServiceItemCalc
    {
        public int FeatureCriteriaKey { get { return Get<int>(); } set { Set(value); } }
    }
}
