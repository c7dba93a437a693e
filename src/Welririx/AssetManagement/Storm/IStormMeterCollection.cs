using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.Storm
{
    /// <summary>A list of storm meters.</summary>
    public interface IStormMeterCollection : IComponentCollection, IEnumerable<IStormMeter>
    {
    }
}
