using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The setup of a line item pending state: what it means for other requests and for budget billing.</summary>
    public interface ILineItemPendingStates : IComponent
    {
        Result GetBudgetBillingPendingStateAction(LineItemPendingStatus status, ref LineItemPendingStateAction action);
    }
}
