using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The calculations of a service item.</summary>
    public class ServiceItemCalcCollection : BusinessCollection<ServiceItemCalc, IServiceItemCalc>, IServiceItemCalcCollection
    {
    }
}
