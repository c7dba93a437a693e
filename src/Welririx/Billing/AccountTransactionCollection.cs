using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Transactions of an account, or of a line item.</summary>
    public class AccountTransactionCollection : BusinessCollection<AccountTransaction, IAccountTransaction>, IAccountTransactionCollection
    {
        public int Account { get { return GetFilter<int>(); } set { SetFilter(value); } }
    }
}
