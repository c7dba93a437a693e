using Welririx.Property;
using Welririx.Billing;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.Water
{
    /// <summary>A water meter: its ID and the address and position where it stands.</summary>
    public class WaterMeter : BusinessComponent, IWaterMeter
    {
        public int AssetKey { get { return PrimaryKey; } }

        public string ID { get { return Get<string>(); } }

        public IAddress Address { get { return Ref<Address>(); } }

        public int Position { get { return Get<int>(); } }

        public string isSubtractive { get; set; }
    }
}
