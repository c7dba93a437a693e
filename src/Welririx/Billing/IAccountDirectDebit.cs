using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>An account's payment by direct debit from a bank account, for a period.</summary>
    public interface IAccountDirectDebit : IComponent
    {
        IIdentityBankingInformation IdentityBankingInformation { get; }

        bool IsTransmitOnHold { get; }

        Result CopyFrom(IAccountDirectDebit source);
    }
}
