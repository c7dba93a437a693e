using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A transaction on an account's deposits, posted to a line item; it may come from a payment or a deposit charge.</summary>
    public class DepositTransaction : BusinessComponent, IDepositTransaction
    {
        public IAccount Account { get { return Ref<Account>(); } set { SetRef(value); } }

        public long DepositTransactionNumber { get { return Get<long>(); } set { Set(value); } }

        public DateTime TransactionDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        /// <summary>The transaction's type, as its name.</summary>
        public string TransactionTypeInString { get { return Get<string>("TransactionType"); } }

        public decimal TransactionAmount { get { return Get<decimal>(); } set { Set(value); } }

        public ILineItem LineItem { get { return Ref<LineItem>(); } set { SetRef(value); } }

        public IPayment Payment { get { return Ref<Payment>(); } set { SetRef(value); } }

        /// <summary>The line item that the transaction of a deposit charge was posted to.</summary>
        public Result GetLineItemKeyForDepositCharge(int depositChargeKey, ref long lineItemKey)
        {
            DepositTransaction transaction = new DepositTransaction();
            Result result = BillingQuery.LoadFirst(transaction, BillingQuery.Where(BillingQuery.Is("DepositTransaction.DepositCharge", depositChargeKey)), null);
            if (!result.IsNoDataFound)
                lineItemKey = transaction.Get<int>("LineItem");
            return result;
        }
    }
}
