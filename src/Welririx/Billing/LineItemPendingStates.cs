using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>
    /// One pending state's setup: Action says what a new request does to line items already in
    /// this state, BudgetBillingAction what putting a budget billing account in this state does.
    /// </summary>
    public class LineItemPendingStates : BusinessComponent, ILineItemPendingStates
    {
        public LineItemPendingStateAction Action { get { return EnumColumn.Parse<LineItemPendingStateAction>(Get<string>()); } set { Set(value.ToString()); } }

        public LineItemPendingStateAction BudgetBillingAction { get { return EnumColumn.Parse<LineItemPendingStateAction>(Get<string>()); } set { Set(value.ToString()); } }

        internal Result LoadByStatus(string status)
        {
            return BillingQuery.LoadFirst(this, BillingQuery.Where(BillingQuery.Is("LineItemPendingStates.Status", status)), null);
        }

        /// <summary>The budget billing action of the state; Allow when the state has no setup.</summary>
        public Result GetBudgetBillingPendingStateAction(LineItemPendingStatus status, ref LineItemPendingStateAction action)
        {
            Result result = LoadByStatus(status.ToString());
            action = BudgetBillingAction;
            return result;
        }
    }
}
