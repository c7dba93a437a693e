using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>A bank account of an identity.</summary>
    public interface IIdentityBankingInformation : IComponent
    {
        string BankAccountNumber { get; }
    }
}
