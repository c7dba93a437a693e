using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Deposit adjustments of an account.</summary>
    public class DepositAdjustmentCollection : BusinessCollection<DepositAdjustment, IDepositAdjustment>, IDepositAdjustmentCollection
    {
        /// <summary>Loads the account's deposit adjustments that are neither billed nor rejected.</summary>
        public Result GetPendingDepositAdjustments(int accountKey)
        {
            return Load(null,
                BillingQuery.Where(
                    BillingQuery.Is("DepositAdjustment.Account", accountKey),
                    BillingQuery.Op("DepositAdjustment.IsBilled", ComparisonOperator.NotEquals, true),
                    BillingQuery.IsNot("DepositAdjustment.Status", ApprovalStatus.Rejected.ToString())),
                BillingQuery.OrderBy("DepositAdjustment.StatusDateTime", OrderByDirection.Descending));
        }

        /// <summary>Loads the account's billed or rejected deposit adjustments, latest first, at most maxRecords; with withinDays only those of the last days.</summary>
        public Result GetCompletedDepositAdjustments(int accountKey, bool withinDays, int days, int maxRecords)
        {
            DBOperativeCollection where = BillingQuery.Where(
                BillingQuery.Is("DepositAdjustment.Account", accountKey),
                BillingQuery.AnyOf(BillingQuery.Is("DepositAdjustment.IsBilled", true), BillingQuery.Is("DepositAdjustment.Status", ApprovalStatus.Rejected.ToString())));
            BillingQuery.AddWithinDays(where, "DepositAdjustment.StatusDateTime", withinDays, days);
            Result result = Load(null, where, BillingQuery.OrderBy("DepositAdjustment.StatusDateTime", OrderByDirection.Descending));
            BillingQuery.Keep(this, maxRecords);
            return result;
        }
    }
}
