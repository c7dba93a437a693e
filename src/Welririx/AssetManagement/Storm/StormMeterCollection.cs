using Welririx.Core.Business;

namespace Welririx.AssetManagement.Storm
{
    /// <summary>A list of storm meters.</summary>
    public class StormMeterCollection : BusinessCollection<StormMeter, IStormMeter>, IStormMeterCollection
    {
    }
}
