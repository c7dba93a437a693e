using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The items of an account service.</summary>
    public class ServiceItemCollection : BusinessCollection<ServiceItem, IServiceItem>, IServiceItemCollection
    {
    }
}
