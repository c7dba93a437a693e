/*
 * Loads an account's delinquencies into the collection by state: free of collections and liens, in
 * collections, or under a lien. Each public load goes through LoadForAccount, which adds the
 * account condition and orders the rows by delinquency entry date, oldest first.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Delinquencies of an account.</summary>
    public class AccountDelinquencyCollection : BusinessCollection<AccountDelinquency, IAccountDelinquency>, IAccountDelinquencyCollection
    {
        public int Account { get { return GetFilter<int>(); } set { SetFilter(value); } }

        private Result LoadForAccount(int accountKey, params IDOperative[] conditions)
        {
            // The account condition is inserted ahead of the conditions passed in, so every load
            // is limited to the one account.
            DBOperativeCollection where = new DBOperativeCollection(conditions);
            where.Insert(0, new IDOperativeByCommonID("Billing", "AccountDelinquency.Account", ComparisonOperator.Equals, accountKey));
            return Load(null, where, new DBOperativeCollection
            {
                new IDOperativeByCommonID("Billing", "AccountDelinquency.DelinquencyEntryDate", OrderByDirection.Ascending)
            });
        }

        /// <summary>Loads the account's delinquencies that are neither in collections nor under a lien.</summary>
        public Result LoadAccountDelinquencyByAccountKey(int accountKey)
        {
            // All three references must be empty. A delinquency that is in collections and also
            // under a lien is left out here, and it is found by both of the other loads.
            return LoadForAccount(accountKey,
                new IDOperativeByCommonID("Billing", "AccountDelinquency.Collections", ComparisonOperator.Equals, null),
                new IDOperativeByCommonID("Billing", "AccountDelinquency.AddressLien", ComparisonOperator.Equals, null),
                new IDOperativeByCommonID("Billing", "AccountDelinquency.ParcelLien", ComparisonOperator.Equals, null));
        }

        /// <summary>Loads the account's delinquencies that are in collections.</summary>
        public Result LoadAccountCollectionByAccountKey(int accountKey)
        {
            return LoadForAccount(accountKey,
                new IDOperativeByCommonID("Billing", "AccountDelinquency.Collections", ComparisonOperator.NotEquals, null));
        }

        /// <summary>Loads the account's delinquencies that are under an address or a parcel lien.</summary>
        public Result LoadAccountLienByAccountKey(int accountKey)
        {
            // The nested collection groups the address-lien and parcel-lien tests with Or, and
            // that group is joined to the account condition with And, so one lien of either kind
            // is enough for a delinquency to be loaded.
            return LoadForAccount(accountKey, new IDOpNestCollection(new DBOperativeCollection
            {
                new IDOperativeByCommonID("Billing", "AccountDelinquency.AddressLien", ComparisonOperator.NotEquals, null),
                new IDOperativeByCommonID("Billing", "AccountDelinquency.ParcelLien", ComparisonOperator.NotEquals, null)
            }, Concatinator.Or, Concatinator.And));
        }
    }
}
