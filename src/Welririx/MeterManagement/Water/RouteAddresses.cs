using Welririx.Billing;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
    /// <summary>A meter position (an address and a position there) on a reading route.</summary>
    public class RouteAddresses : BusinessComponent, IRouteAddresses
    {
        public int RouteAddressesKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public IRoute Route { get { return Ref<Route>(); } set { SetRef(value); } }

        /// <summary>Loads the route entry of the position at the address; NoDataFound when it is on no route.</summary>
        public Result GetRouteAddressInformation(int addressKey, int position)
        {
            Clear();
            return BillingQuery.LoadFirst(this, BillingQuery.Where(
                BillingQuery.Is("RouteAddresses.Address", addressKey),
                BillingQuery.Is("RouteAddresses.Position", position)), null);
        }

        /// <summary>Makes this component the route entry that the source is.</summary>
        public Result CopyFrom(IRouteAddresses source)
        {
            Clear();
            RouteAddressesKey = source.RouteAddressesKey;
            return LoadByKey();
        }
    }
}
