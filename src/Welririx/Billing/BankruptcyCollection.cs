/*
 * Loads an account's bankruptcies newest first, or narrows the collection by account through a
 * filter.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Bankruptcies of an account.</summary>
    public class BankruptcyCollection : BusinessCollection<Bankruptcy, IBankruptcy>, IBankruptcyCollection
    {
        /// <summary>
        /// The account key used as a filter on the Account column.
        /// </summary>
        public int Account { get { return GetFilter<int>(); } set { SetFilter(value); } }

        /// <summary>Loads the account's bankruptcies, latest first.</summary>
        public Result GetBankruptcyByAccountKey(int accountKey)
        {
            // Newest is judged by descending BankruptcyKey, not by BankruptcyDateTime.
            return Load(null,
                BillingQuery.Where(BillingQuery.Is("Bankruptcy.Account", accountKey)),
                BillingQuery.OrderBy("Bankruptcy.BankruptcyKey", OrderByDirection.Descending));
        }
    }
}
