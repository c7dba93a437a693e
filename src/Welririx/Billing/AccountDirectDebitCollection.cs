/*
 * Loads the direct debits of one account that are in force on the server's current date, most
 * recently started first, so the first item is the latest debit to start.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Direct debits of accounts.</summary>
    public class AccountDirectDebitCollection : BusinessCollection<AccountDirectDebit, IAccountDirectDebit>, IAccountDirectDebitCollection
    {
        /// <summary>Loads the account's direct debits in force today, the latest started first.</summary>
        public Result LoadAccountDirectDebit(int accountKey)
        {
            // A debit is in force when it started on or before today and has no end date or ends
            // today or later. The two end-date tests are nested with Or, and the group is joined
            // to the other conditions with And.
            return Load(null,
                new DBOperativeCollection
                {
                    new IDOperativeByCommonID("Billing", "AccountDirectDebit.Account", ComparisonOperator.Equals, accountKey),
                    new IDOperativeByCommonID("Billing", "AccountDirectDebit.StartDate", ComparisonOperator.LessThanOrEqual, ServerApplication.GetDateToday()),
                    new IDOpNestCollection(new DBOperativeCollection
                    {
                        new IDOperativeByCommonID("Billing", "AccountDirectDebit.EndDate", ComparisonOperator.Equals, null),
                        new IDOperativeByCommonID("Billing", "AccountDirectDebit.EndDate", ComparisonOperator.GreaterThanOrEqual, ServerApplication.GetDateToday())
                    }, Concatinator.Or, Concatinator.And)
                },
                new DBOperativeCollection { new IDOperativeByCommonID("Billing", "AccountDirectDebit.StartDate", OrderByDirection.Descending) });
        }
    }
}
