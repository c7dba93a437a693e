using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A calculation of a service item: the feature (the kind of asset) it is calculated from.</summary>
    public interface IServiceItemCalc : IComponent
    {
        int FeatureCriteriaKey { get; }
    }
}
