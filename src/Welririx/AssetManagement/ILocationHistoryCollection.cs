using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.AssetManagement
{
    /// <summary>The assets that have stood at an address.</summary>
    public interface ILocationHistoryCollection : IComponentCollection, IEnumerable<ILocationHistory>
    {
        /// <summary>Loads the location history of an address.</summary>
        Result GetHistoricalAssets(int addressKey);
    }
}
