using Welririx.Property;
using Welririx.Billing;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.Storm
{
    /// <summary>A storm meter: its ID and the address and position where it stands.</summary>
    public class StormMeter : BusinessComponent, IStormMeter
    {
        public int AssetKey { get { return PrimaryKey; } }

        public string ID { get { return Get<string>(); } }

        public IAddress Address { get { return Ref<Address>(); } }

        public int Position { get { return Get<int>(); } }

        public string isSubtractive { get; set; }
    }
}
