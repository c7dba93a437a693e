using Welririx.Billing;
using Welririx.Core.Business;

namespace Welririx.Property
{
    /// <summary>A service address, with the codes that place it.</summary>
    public interface IAddress : IComponent
    {
        int AddressKey { get; set; }

        CodeValue PropertyUse { get; }

        CodeValue TownshipCode { get; }

        CodeValue InOutServiceArea { get; }
    }
}
