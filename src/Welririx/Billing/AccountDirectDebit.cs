using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>An account's payment by direct debit from a bank account, for a period.</summary>
    public class AccountDirectDebit : BusinessComponent, IAccountDirectDebit
    {
        public IIdentityBankingInformation IdentityBankingInformation { get { return Ref<IdentityBankingInformation>(); } set { SetRef(value); } }

        /// <summary>Debits are not sent to the bank while this is set.</summary>
        public bool IsTransmitOnHold { get { return Get<bool>(); } set { Set(value); } }

        /// <summary>Makes this component the direct debit that the source is.</summary>
        public Result CopyFrom(IAccountDirectDebit source)
        {
            Clear();
            PrimaryKey = source.PrimaryKey;
            return LoadByKey();
        }
    }
}
