/*
 * Keeps an account's responsible party in force today and those still to come.
 */
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>The responsible parties of an account.</summary>
    public class ResponsiblePartyCollection : BusinessCollection<ResponsibleParty, IResponsibleParty>, IResponsiblePartyCollection
    {
        /// <summary>Loads the account's responsible party in force today, then those to come, by effective date.</summary>
        public Result GetResponsiblePartyForAccount(int accountKey)
        {
            Result result = Load(null,
                new DBOperativeCollection { new IDOperativeByCommonID("Billing", "ResponsibleParty.Account", ComparisonOperator.Equals, accountKey) },
                new DBOperativeCollection { new IDOperativeByCommonID("Billing", "ResponsibleParty.EffectiveDate", OrderByDirection.Ascending) });
            // Rows come by ascending date, so the last one dated up to today is in force; with
            // none, current is null.
            IResponsibleParty current = this.LastOrDefault(p => p.EffectiveDate <= ServerApplication.GetDateToday());
            // With entries dated 90 and 30 days back and 10 days ahead, the 30-days-back and
            // 10-ahead ones stay; ToList copies the matches before Remove changes the collection.
            foreach (IResponsibleParty past in this.Where(p => p.EffectiveDate <= ServerApplication.GetDateToday() && p != current).ToList())
                Remove(past);
            return result;
        }
    }
}
