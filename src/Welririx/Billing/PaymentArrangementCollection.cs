using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Payment arrangements of an account.</summary>
    public class PaymentArrangementCollection : BusinessCollection<PaymentArrangement, IPaymentArrangement>, IPaymentArrangementCollection
    {
        /// <summary>Loads the account's arrangements that are running: created, in notice or broken.</summary>
        public Result GetPaymentArrangements(int accountKey)
        {
            return Load(null,
                BillingQuery.Where(
                    BillingQuery.Is("PaymentArrangement.Account", accountKey),
                    BillingQuery.Op("PaymentArrangement.ArrangementStatus", ComparisonOperator.In,
                        new[] { ArrangementStatus.Created.ToString(), ArrangementStatus.InNotice.ToString(), ArrangementStatus.Broken.ToString() })),
                BillingQuery.OrderBy("PaymentArrangement.PaymentArrangementKey", OrderByDirection.Descending));
        }

        /// <summary>Loads the account's arrangements that ended: satisfied, broken or unarranged, latest first, at most maxRecords; with withinDays only those of the last days.</summary>
        public Result GetClosedArrangements(int accountKey, bool withinDays, int days, int maxRecords)
        {
            DBOperativeCollection where = BillingQuery.Where(
                BillingQuery.Is("PaymentArrangement.Account", accountKey),
                BillingQuery.Op("PaymentArrangement.ArrangementStatus", ComparisonOperator.In,
                    new[] { ArrangementStatus.Satisfied.ToString(), ArrangementStatus.Broken.ToString(), ArrangementStatus.UnArranged.ToString() }));
            BillingQuery.AddWithinDays(where, "PaymentArrangement.StatusDateTime", withinDays, days);
            Result result = Load(null, where, BillingQuery.OrderBy("PaymentArrangement.StatusDateTime", OrderByDirection.Descending));
            BillingQuery.Keep(this, maxRecords);
            return result;
        }
    }
}
