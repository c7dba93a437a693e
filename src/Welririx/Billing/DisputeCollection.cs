using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Disputes of an account.</summary>
    public class DisputeCollection : BusinessCollection<Dispute, IDispute>, IDisputeCollection
    {
        /// <summary>Loads the account's disputes that have no resolution yet.</summary>
        public Result GetPendingDispute(int accountKey)
        {
            return Load(null,
                BillingQuery.Where(BillingQuery.Is("Dispute.Account", accountKey), BillingQuery.Is("Dispute.Resolution", null)),
                BillingQuery.OrderBy("Dispute.DisputeKey", OrderByDirection.Descending));
        }

        /// <summary>Loads the account's resolved disputes, latest first, at most maxRecords; with withinDays only those of the last days.</summary>
        public Result GetResolvedDispute(int accountKey, bool withinDays, int days, int maxRecords)
        {
            DBOperativeCollection where = BillingQuery.Where(
                BillingQuery.Is("Dispute.Account", accountKey),
                BillingQuery.Op("Dispute.Resolution", ComparisonOperator.NotEquals, null));
            BillingQuery.AddWithinDays(where, "Dispute.ResolutionDateTime", withinDays, days);
            Result result = Load(null, where, BillingQuery.OrderBy("Dispute.ResolutionDateTime", OrderByDirection.Descending));
            BillingQuery.Keep(this, maxRecords);
            return result;
        }
    }
}
