using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>An item that an account service bills, and how it is calculated.</summary>
    public class ServiceItem : BusinessComponent, IServiceItem
    {
        public IServiceItemCalcCollection ServiceItemCalcs { get { return Children<ServiceItemCalcCollection>("ServiceItem"); } }
    }
}
