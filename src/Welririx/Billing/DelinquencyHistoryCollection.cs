/*
 * Loads an account's delinquency history in several slices: plain delinquencies, those in
 * collections, those under a lien, and those resolved recently. Each loader builds a where list
 * with the account condition and passes it to Load. The Load override supplies a
 * newest-resolved-first order whenever no order is given. GetResolvedDelinquencyHistory then trims
 * the loaded items to a maximum count.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>The resolved delinquencies of an account.</summary>
    public class DelinquencyHistoryCollection : BusinessCollection<DelinquencyHistory, IDelinquencyHistory>, IDelinquencyHistoryCollection
    {
        public DelinquencyHistoryCollection()
        {
            AutoPage = true;
        }

        public int Account { get { return GetFilter<int>(); } set { SetFilter(value); } }

        /// <summary>Loads in order of resolution, newest first.</summary>
        public override Result Load(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection order)
        {
            // A null order falls back to ResolvedDate descending; an order that is given, even an
            // empty one, is used as it stands.
            return base.Load(select, where, order ?? BillingQuery.OrderBy("DelinquencyHistory.ResolvedDate", OrderByDirection.Descending));
        }

        /// <summary>
        /// Puts the account condition at index 0, ahead of the caller's extra conditions, and loads
        /// with the combined list.
        /// </summary>
        private Result LoadForAccount(int accountKey, params IDOperative[] conditions)
        {
            DBOperativeCollection where = new DBOperativeCollection(conditions);
            where.Insert(0, new IDOperativeByCommonID("Billing", "DelinquencyHistory.Account", ComparisonOperator.Equals, accountKey));
            return Load(where);
        }

        /// <summary>Loads the account's resolved delinquencies that were neither in collections nor under a lien.</summary>
        public Result LoadAccountDelinquencyHistoryByAccountKey(int accountKey)
        {
            // Testing all three references Equals null keeps only rows that were in neither
            // collections nor an address lien nor a parcel lien.
            return LoadForAccount(accountKey,
                new IDOperativeByCommonID("Billing", "DelinquencyHistory.Collections", ComparisonOperator.Equals, null),
                new IDOperativeByCommonID("Billing", "DelinquencyHistory.AddressLien", ComparisonOperator.Equals, null),
                new IDOperativeByCommonID("Billing", "DelinquencyHistory.ParcelLien", ComparisonOperator.Equals, null));
        }

        /// <summary>Loads the account's resolved delinquencies that were in collections.</summary>
        public Result LoadAccountCollectionHistoryByAccountKey(int accountKey)
        {
            return LoadForAccount(accountKey,
                new IDOperativeByCommonID("Billing", "DelinquencyHistory.Collections", ComparisonOperator.NotEquals, null));
        }

        /// <summary>Loads the account's resolved delinquencies that were under an address or a parcel lien.</summary>
        public Result LoadAccountLienHistoryByAccountKey(int accountKey)
        {
            // The two NotEquals-null tests are bracketed and joined with Or, and the group is
            // joined to the account condition with And, so a row with either lien set matches.
            return LoadForAccount(accountKey, new IDOpNestCollection(new DBOperativeCollection
            {
                new IDOperativeByCommonID("Billing", "DelinquencyHistory.AddressLien", ComparisonOperator.NotEquals, null),
                new IDOperativeByCommonID("Billing", "DelinquencyHistory.ParcelLien", ComparisonOperator.NotEquals, null)
            }, Concatinator.Or, Concatinator.And));
        }

        /// <summary>Loads the account's delinquencies resolved within the last days (when withinDays), newest first, at most maxRecords.</summary>
        public Result GetResolvedDelinquencyHistory(int accountKey, bool withinDays, int days, int maxRecords)
        {
            DBOperativeCollection where = new DBOperativeCollection
            {
                new IDOperativeByCommonID("Billing", "DelinquencyHistory.Account", ComparisonOperator.Equals, accountKey),
                new IDOperativeByCommonID("Billing", "DelinquencyHistory.ResolvedDate", ComparisonOperator.NotEquals, null)
            };
            // Adds ResolvedDate >= today minus days only when withinDays is true; with days 30,
            // only rows resolved in the last 30 days from today's date are kept.
            BillingQuery.AddWithinDays(where, "DelinquencyHistory.ResolvedDate", withinDays, days);
            Result result = Load(where);
            // Trimming runs after loading and drops items from the end, so 25 loaded rows with
            // maxRecords 10 leave the first 10; a maxRecords of 0 or less keeps all. The returned
            // result is the load's.
            BillingQuery.Keep(this, maxRecords);
            return result;
        }
    }
}
