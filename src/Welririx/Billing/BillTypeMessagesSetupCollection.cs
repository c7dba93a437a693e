using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Bill messages set for an account.</summary>
    public class BillTypeMessagesSetupCollection : BusinessCollection<BillTypeMessagesSetup, IBillTypeMessagesSetup>, IBillTypeMessagesSetupCollection
    {
        /// <summary>Loads the account's messages, latest first; unless includePrinted only those no bill has printed yet.</summary>
        public Result GetAccountMessages(int accountKey, bool includePrinted)
        {
            DBOperativeCollection where = BillingQuery.Where(BillingQuery.Is("BillTypeMessagesSetup.Account", accountKey));
            if (!includePrinted)
                where.Add(BillingQuery.Op("BillTypeMessagesSetup.IsPrinted", ComparisonOperator.NotEquals, true));
            return Load(null, where, BillingQuery.OrderBy("BillTypeMessagesSetup.AddedDateTime", OrderByDirection.Descending));
        }
    }
}
