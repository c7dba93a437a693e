using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Payments of an account.</summary>
    public class PaymentCollection : BusinessCollection<Payment, IPayment>, IPaymentCollection
    {
        public int Account { get { return GetFilter<int>(); } set { SetFilter(value); } }

        /// <summary>Loads the payments of the account set in Account that are not voided, latest first.</summary>
        public Result LoadUnVoidedPayments()
        {
            return Load(null,
                BillingQuery.Where(BillingQuery.IsNot("Payment.Status", PaymentStatus.Voided.ToString())),
                BillingQuery.OrderBy("Payment.ReceivedDateTime", OrderByDirection.Descending));
        }

        /// <summary>Loads the account's payments that are not posted yet and neither voided nor reversed.</summary>
        public Result GetUnpostedPayments(int accountKey)
        {
            return Load(null,
                BillingQuery.Where(
                    BillingQuery.Is("Payment.Account", accountKey),
                    BillingQuery.Op("Payment.IsPosted", ComparisonOperator.NotEquals, true),
                    BillingQuery.IsNot("Payment.Status", PaymentStatus.Voided.ToString()),
                    BillingQuery.IsNot("Payment.Status", PaymentStatus.Reversed.ToString())),
                BillingQuery.OrderBy("Payment.ReceivedDateTime", OrderByDirection.Descending));
        }
    }
}
