using Welririx.Property;
using Welririx.Billing;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.Storm
{
    /// <summary>A storm meter: its ID and the address and position where it stands.</summary>
    public interface IStormMeter : IComponent
    {
        int AssetKey { get; }

        string ID { get; }

        IAddress Address { get; }

        int Position { get; }

        /// <summary>"+" or "-", as the meter's position adds to or subtracts from its service.</summary>
        string isSubtractive { get; set; }
    }
}
