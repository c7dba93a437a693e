using Welririx.Property;
using Welririx.Billing;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.Sewer
{
    /// <summary>A sewer meter: its ID and the address and position where it stands.</summary>
    public class SewerMeter : BusinessComponent, ISewerMeter
    {
        public int AssetKey { get { return PrimaryKey; } }

        public string ID { get { return Get<string>(); } }

        public IAddress Address { get { return Ref<Address>(); } }

        public int Position { get { return Get<int>(); } }

        public string isSubtractive { get; set; }
    }
}
