namespace Welririx.Billing
{
    /// <summary>The kinds of Billing records that notices and schedules belong to.</summary>
    public enum BillingFamily
    {
        Account = 1,
        Bill = 2
    }
}
