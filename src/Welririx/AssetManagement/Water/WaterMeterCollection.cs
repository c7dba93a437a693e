using Welririx.Core.Business;

namespace Welririx.AssetManagement.Water
{
    /// <summary>A list of water meters.</summary>
    public class WaterMeterCollection : BusinessCollection<WaterMeter, IWaterMeter>, IWaterMeterCollection
    {
    }
}
