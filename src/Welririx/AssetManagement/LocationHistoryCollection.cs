/*
 * Fills the collection with the location history of one address by passing the inherited Load a
 * single filter, so the result is Load's.
 */
using Welririx.Property;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.AssetManagement
{
    /// <summary>The assets that have stood at an address.</summary>
    public class LocationHistoryCollection : BusinessCollection<LocationHistory, ILocationHistory>, ILocationHistoryCollection
    {
        public Result GetHistoricalAssets(int addressKey)
        {
            // The one condition matches rows whose LocationHistory.Address equals the given key.
            return Load(new DBOperativeCollection
            {
                new IDOperativeByCommonID("AssetManagement", "LocationHistory.Address", ComparisonOperator.Equals, addressKey)
            });
        }
    }
}
