namespace Welririx.Billing
{
    /// <summary>What happens when a pending state meets a line item or a budget billing account.</summary>
    public enum LineItemPendingStateAction
    {
        Allow,
        Confirm,
        Disallow,
        ActionSetApplyPending,
        ActionSetNotApplyDoNotPay,
        WarnActionSetNotApplyDoNotPay
    }
}
