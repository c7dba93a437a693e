using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>A bank account of an identity.</summary>
    public class IdentityBankingInformation : BusinessComponent, IIdentityBankingInformation
    {
        public string BankAccountNumber { get { return Get<string>(); } set { Set(value); } }
    }
}
