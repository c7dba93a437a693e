using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
    /// <summary>A meter position (an address and a position there) on a reading route.</summary>
    public interface IRouteAddresses : IComponent
    {
        int RouteAddressesKey { get; set; }

        IRoute Route { get; }

        Result GetRouteAddressInformation(int addressKey, int position);

        Result CopyFrom(IRouteAddresses source);
    }
}
