using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Deposit transactions of an account, or of a line item.</summary>
    public class DepositTransactionCollection : BusinessCollection<DepositTransaction, IDepositTransaction>, IDepositTransactionCollection
    {
        public int Account { get { return GetFilter<int>(); } set { SetFilter(value); } }
    }
}
