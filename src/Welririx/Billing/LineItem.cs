using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A line item: an amount of an account, on a bill once billed, with what of it is unpaid.</summary>
    public class LineItem : BusinessComponent, ILineItem
    {
        public long LineItemKey { get { return PrimaryKey; } set { PrimaryKey = (int)value; } }

        public IBill Bill { get { return Ref<Bill>(); } set { SetRef(value); } }

        public ILineItemSetup LineItemSetup { get { return Ref<LineItemSetup>(); } set { SetRef(value); } }

        public decimal Amount { get { return Get<decimal>(); } set { Set(value); } }

        public decimal UnpaidAmount { get { return Get<decimal>(); } set { Set(value); } }

        /// <summary>The name of the LineItemPendingStatus the item is in; empty when none.</summary>
        public string PendingStatus { get { return Get<string>(); } set { Set(value); } }

        public IAccountTransactionCollection AccountTransactions { get { return Children<AccountTransactionCollection>("LineItem"); } }

        public IDepositTransactionCollection DepositTransactions { get { return Children<DepositTransactionCollection>("LineItem"); } }
    }
}
