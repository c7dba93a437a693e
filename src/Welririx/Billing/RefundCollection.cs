using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Refunds of an account.</summary>
    public class RefundCollection : BusinessCollection<Refund, IRefund>, IRefundCollection
    {
        /// <summary>Loads the account's refunds that are neither billed nor rejected.</summary>
        public Result GetPendingRefunds(int accountKey)
        {
            return Load(null,
                BillingQuery.Where(
                    BillingQuery.Is("Refund.Account", accountKey),
                    BillingQuery.Op("Refund.IsBilled", ComparisonOperator.NotEquals, true),
                    BillingQuery.IsNot("Refund.Status", ApprovalStatus.Rejected.ToString())),
                BillingQuery.OrderBy("Refund.StatusDateTime", OrderByDirection.Descending));
        }

        /// <summary>Loads the account's billed or rejected refunds, latest first, at most maxRecords; with withinDays only those of the last days.</summary>
        public Result GetResolvedRefunds(int accountKey, bool withinDays, int days, int maxRecords)
        {
            DBOperativeCollection where = BillingQuery.Where(
                BillingQuery.Is("Refund.Account", accountKey),
                BillingQuery.AnyOf(BillingQuery.Is("Refund.IsBilled", true), BillingQuery.Is("Refund.Status", ApprovalStatus.Rejected.ToString())));
            BillingQuery.AddWithinDays(where, "Refund.StatusDateTime", withinDays, days);
            Result result = Load(null, where, BillingQuery.OrderBy("Refund.StatusDateTime", OrderByDirection.Descending));
            BillingQuery.Keep(this, maxRecords);
            return result;
        }
    }
}
