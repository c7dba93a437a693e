using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The trade waste information of an account, all of it.</summary>
    public class AccountTradeWasteCollection : BusinessCollection<AccountTradeWaste, IAccountTradeWaste>, IAccountTradeWasteCollection
    {
        public int Account { get { return GetFilter<int>(); } set { SetFilter(value); } }
    }
}
