using System;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>A bill of an account. Payments and adjustments are held as negative and positive amounts beside what was billed.</summary>
    public class Bill : BusinessComponent, IBill
    {
        public int BillKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public string BillNumber { get { return Get<string>(); } set { Set(value); } }

        public IAccount Account { get { return Ref<Account>(); } set { SetRef(value); } }

        public IBillType BillType { get { return Ref<BillType>(); } set { SetRef(value); } }

        public IBillRun BillRun { get { return Ref<BillRun>(); } }

        public ICorrespondence CorrespondenceKey { get { return Ref<Correspondence>(); } }

        public IBill PreviousBill { get { return Ref<Bill>(); } set { SetRef(value); } }

        public DateTime BillDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime DueDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime DelinquentDate { get { return Get<DateTime>(); } set { Set(value); } }

        /// <summary>A bill is delinquent once its delinquent date has passed.</summary>
        public bool IsDelinquent { get { return DelinquentDate != NullDefault.DateTimeDefault && DelinquentDate < ServerApplication.GetDateToday(); } }

        public DateTime PaidDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        /// <summary>A bill is paid once it has a paid date.</summary>
        public bool IsPaid { get { return PaidDateTime != NullDefault.DateTimeDefault; } }

        public bool IsEstimated { get { return Get<bool>(); } set { Set(value); } }

        public bool IsReversed { get { return Get<bool>(); } set { Set(value); } }

        public string BillNote { get { return Get<string>(); } set { Set(value); } }

        public decimal BillAmount { get { return Get<decimal>(); } set { Set(value); } }

        public decimal Principal { get { return Get<decimal>(); } set { Set(value); } }

        public decimal PRAdjustment { get { return Get<decimal>(); } set { Set(value); } }

        public decimal PRPayment { get { return Get<decimal>(); } set { Set(value); } }

        public decimal Penalty { get { return Get<decimal>(); } set { Set(value); } }

        public decimal PEAdjustment { get { return Get<decimal>(); } set { Set(value); } }

        public decimal PEPayment { get { return Get<decimal>(); } set { Set(value); } }

        private LineItemCollection LineItems { get { return Children<LineItemCollection>("Bill"); } }

        /// <summary>The sum of the bill's line items that are not penalties.</summary>
        public decimal PrincipalLineItemsAmount
        {
            get
            {
                return LineItems.Cast<LineItem>().Where(li => li.LineItemSetup.TypeIndicator != LineItemSetupTypeIndicator.Penalty)
                    .Sum(li => li.Amount);
            }
        }

        /// <summary>The unpaid amount of the bill's line items that are in a pending state.</summary>
        internal decimal PendingAmount
        {
            get { return LineItems.Cast<LineItem>().Where(li => li.PendingStatus.Length > 0).Sum(li => li.UnpaidAmount); }
        }

        /// <summary>What is unpaid of the principal, and of the penalty too unless principalOnly.</summary>
        public decimal CurrentUnpaidAmount(bool principalOnly)
        {
            decimal unpaid = Principal + PRAdjustment + PRPayment;
            if (!principalOnly)
                unpaid += Penalty + PEAdjustment + PEPayment;
            return unpaid;
        }

        /// <summary>Loads the latest bill of the account set in Account.</summary>
        public Result LoadCurrentBill()
        {
            return BillingQuery.LoadFirst(this,
                BillingQuery.Where(BillingQuery.Is("Bill.Account", Account.PrimaryKey)),
                new DBOperativeCollection(new[] {
                    new IDOperativeByCommonID("Billing", "Bill.BillDate", OrderByDirection.Descending),
                    new IDOperativeByCommonID("Billing", "Bill.BillKey", OrderByDirection.Descending) }));
        }

        /// <summary>Loads the bill whose number is set in BillNumber.</summary>
        public Result GetBillKeyForBillNumber()
        {
            return BillingQuery.LoadFirst(this, BillingQuery.Where(BillingQuery.Is("Bill.BillNumber", BillNumber)), null);
        }

        /// <summary>
        /// Counts the bill's line items that are pending in a state other than the one requested,
        /// by what that state's setup says of a new request: Disallow is an error, Confirm a
        /// warning, anything else another pending item.
        /// </summary>
        public Result CheckPendingStatesForBill(LineItemPendingStatus status, ref int numOthers, ref int numErrors, ref int numWarnings)
        {
            Result result = Result.Success;
            numOthers = 0;
            numErrors = 0;
            numWarnings = 0;
            foreach (LineItem lineItem in LineItems)
            {
                string pending = lineItem.PendingStatus;
                if (pending.Length == 0 || pending == status.ToString())
                    continue;
                LineItemPendingStates setup = new LineItemPendingStates();
                result += setup.LoadByStatus(pending);
                if (setup.Action == LineItemPendingStateAction.Disallow)
                    numErrors++;
                else if (setup.Action == LineItemPendingStateAction.Confirm)
                    numWarnings++;
                else
                    numOthers++;
            }
            return result;
        }
    }
}
