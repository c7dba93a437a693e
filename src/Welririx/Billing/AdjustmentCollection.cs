using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Adjustments of an account.</summary>
    public class AdjustmentCollection : BusinessCollection<Adjustment, IAdjustment>, IAdjustmentCollection
    {
        /// <summary>Loads the account's adjustments that are neither billed nor rejected.</summary>
        public Result GetPendingAccountAdjustments(int accountKey)
        {
            return Load(null,
                BillingQuery.Where(
                    BillingQuery.Is("Adjustment.Account", accountKey),
                    BillingQuery.Op("Adjustment.IsBilled", ComparisonOperator.NotEquals, true),
                    BillingQuery.IsNot("Adjustment.Status", ApprovalStatus.Rejected.ToString())),
                BillingQuery.OrderBy("Adjustment.AddedDateTime", OrderByDirection.Descending));
        }

        /// <summary>Loads the account's billed or rejected adjustments, latest first, at most maxRecords; with withinDays only those of the last days.</summary>
        public Result GetCompletedAdjustment(int accountKey, bool withinDays, int days, int maxRecords)
        {
            DBOperativeCollection where = BillingQuery.Where(
                BillingQuery.Is("Adjustment.Account", accountKey),
                BillingQuery.AnyOf(BillingQuery.Is("Adjustment.IsBilled", true), BillingQuery.Is("Adjustment.Status", ApprovalStatus.Rejected.ToString())));
            BillingQuery.AddWithinDays(where, "Adjustment.StatusDateTime", withinDays, days);
            Result result = Load(null, where, BillingQuery.OrderBy("Adjustment.StatusDateTime", OrderByDirection.Descending));
            BillingQuery.Keep(this, maxRecords);
            return result;
        }
    }
}
