using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.Water
{
    /// <summary>A list of water meters.</summary>
    public interface IWaterMeterCollection : IComponentCollection, IEnumerable<IWaterMeter>
    {
    }
}
