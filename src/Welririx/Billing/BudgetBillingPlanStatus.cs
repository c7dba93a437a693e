namespace Welririx.Billing
{
    /// <summary>The status of a budget billing plan.</summary>
    public enum BudgetBillingPlanStatus
    {
        Pending,
        AutoReview,
        OffCycle,
        Expired
    }
}
