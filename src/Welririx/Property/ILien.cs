using Welririx.Billing;
using Welririx.Core.Business;

namespace Welririx.Property
{
    /// <summary>A lien put on an address or a parcel for an account's unpaid debt.</summary>
    public interface ILien : IComponent
    {
        int LienKey { get; set; }

        string Comments { get; }

        CodeValue Resolution { get; }
    }
}
