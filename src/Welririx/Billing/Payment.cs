/*
 * Maps a payment row and can load an account's latest standing payment, leaving voided ones out by
 * comparing Status with the enum's name.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>A payment received for an account.</summary>
    public class Payment : BusinessComponent, IPayment
    {
        public int PaymentKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public IAccount Account { get { return Ref<Account>(); } set { SetRef(value); } }

        public decimal Amount { get { return Get<decimal>(); } set { Set(value); } }

        public DateTime ReceivedDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        public bool IsPosted { get { return Get<bool>(); } set { Set(value); } }

        /// <summary>
        /// Compared as text with PaymentStatus names, so a stored value must be the exact enum name
        /// to be matched.
        /// </summary>
        public string Status { get { return Get<string>(); } set { Set(value); } }

        /// <summary>Loads the latest payment received for the account set in Account, leaving voided ones out.</summary>
        public Result LoadLastPayment()
        {
            // Account must be set first, since its key filters the rows; ordering by key after the
            // received time breaks ties, so the highest key wins among payments received at the
            // same moment.
            return BillingQuery.LoadFirst(this,
                BillingQuery.Where(
                    BillingQuery.Is("Payment.Account", Account.PrimaryKey),
                    BillingQuery.IsNot("Payment.Status", PaymentStatus.Voided.ToString())),
                new DBOperativeCollection(new[] {
                    new IDOperativeByCommonID("Billing", "Payment.ReceivedDateTime", OrderByDirection.Descending),
                    new IDOperativeByCommonID("Billing", "Payment.PaymentKey", OrderByDirection.Descending) }));
        }
    }
}
