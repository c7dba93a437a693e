using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A transaction on an account, posted to a line item; it may come from a payment, a penalty or a one-off charge.</summary>
    public class AccountTransaction : BusinessComponent, IAccountTransaction
    {
        public IAccount Account { get { return Ref<Account>(); } set { SetRef(value); } }

        public long TransactionNumber { get { return Get<long>(); } set { Set(value); } }

        public DateTime TransactionDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        /// <summary>The transaction's type, as its name.</summary>
        public string TransactionTypeInString { get { return Get<string>("TransactionType"); } }

        public decimal Amount { get { return Get<decimal>(); } set { Set(value); } }

        public ILineItem LineItem { get { return Ref<LineItem>(); } set { SetRef(value); } }

        public IPayment Payment { get { return Ref<Payment>(); } set { SetRef(value); } }

        public IPenalty Penalty { get { return Ref<Penalty>(); } set { SetRef(value); } }

        /// <summary>The line item that the transaction of a one-off charge was posted to.</summary>
        public Result GetLineItemKeyForOneoffCharge(int oneoffChargeKey, ref long lineItemKey)
        {
            AccountTransaction transaction = new AccountTransaction();
            Result result = BillingQuery.LoadFirst(transaction, BillingQuery.Where(BillingQuery.Is("AccountTransaction.OneoffCharge", oneoffChargeKey)), null);
            if (!result.IsNoDataFound)
                lineItemKey = transaction.Get<int>("LineItem");
            return result;
        }
    }
}
