/*
 * Answers questions about an account's responsible parties, meaning its contacts flagged as such,
 * by loading them into this collection and then reading from it.
 * GetLatestResponsiblePartyEffectiveDate reports the latest effective date among them.
 * GetResponsiblePartyData builds a table of the parties whose effective date is a given one, with
 * each name made from the identity parts the caller asks for. The two can be chained: the date
 * from the first can serve as the filter for the second.
 */
using System;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>The contacts of an account.</summary>
    public class AccountContactCollection : BusinessCollection<AccountContact, IAccountContact>, IAccountContactCollection
    {
        public int Account { get { return GetFilter<int>(); } set { SetFilter(value); } }

        private Result LoadResponsibleParties(int accountKey)
        {
            // Only contacts of the account that are flagged as responsible party are loaded, in
            // ascending contact key order.
            return Load(null,
                new DBOperativeCollection
                {
                    new IDOperativeByCommonID("Billing", "AccountContact.Account", ComparisonOperator.Equals, accountKey),
                    new IDOperativeByCommonID("Billing", "AccountContact.IsResponsibleParty", ComparisonOperator.Equals, true)
                },
                new DBOperativeCollection { new IDOperativeByCommonID("Billing", "AccountContact.AccountContactKey", OrderByDirection.Ascending) });
        }

        /// <summary>The latest date from which contacts of the account are its responsible parties; unchanged when it has none.</summary>
        public Result GetLatestResponsiblePartyEffectiveDate(int accountKey, ref DateTime effectiveDate)
        {
            Result result = LoadResponsibleParties(accountKey);
            // The count is checked whatever the load returned. With no responsible parties the
            // date the caller passed in is left untouched, so that value stands as the answer for
            // an account with none.
            if (Count > 0)
                effectiveDate = this.Cast<AccountContact>().Max(c => c.EffectiveDate);
            return result;
        }

        /// <summary>
        /// A table of the account's responsible parties from the effective date: columns
        /// AccountContactKey, EffectiveDate and ResponsibleParty, the name made of the parts asked for.
        /// </summary>
        public Result GetResponsiblePartyData(int accountKey, DateTime effectiveDate, bool withFirstName, bool withMiddleName, bool withLastName, ref DataTable responsibleParties)
        {
            Result result = LoadResponsibleParties(accountKey);
            // A new table is built on every call, so a table the caller passed in is replaced, not
            // appended to.
            responsibleParties = new DataTable();
            responsibleParties.Columns.Add("AccountContactKey", typeof(int));
            responsibleParties.Columns.Add("EffectiveDate", typeof(DateTime));
            responsibleParties.Columns.Add("ResponsibleParty", typeof(string));
            // The match is exact equality of DateTime values, time part included, so the filter
            // date must be the stored effective date itself.
            foreach (AccountContact contact in this.Cast<AccountContact>().Where(c => c.EffectiveDate == effectiveDate))
            {
                IContactIdentity identity = contact.Identity;
                // Parts not asked for become empty strings and are dropped before the join, along
                // with empty parts. First and last name with an empty middle name are joined by
                // one space. With no part asked for, the name is empty.
                string name = string.Join(" ", new[]
                {
                    withFirstName ? identity.FirstName : "",
                    withMiddleName ? identity.MiddleName : "",
                    withLastName ? identity.LastName : ""
                }.Where(n => n.Length > 0));
                responsibleParties.Rows.Add(contact.PrimaryKey, contact.EffectiveDate, name);
            }
            return result;
        }
    }
}
