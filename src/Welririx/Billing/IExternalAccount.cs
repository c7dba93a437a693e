using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>An account that another system keeps for the same customer.</summary>
    public interface IExternalAccount : IComponent
    {
        int ExternalAccountKey { get; set; }

        string ExternalAccountNo { get; }

        string ExternalAccountType { get; }

        string Comments { get; }
    }
}
