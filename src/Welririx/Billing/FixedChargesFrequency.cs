namespace Welririx.Billing
{
    /// <summary>When an account's fixed charges are billed.</summary>
    public enum FixedChargesFrequency
    {
        EveryBill,
        FinalyBilling
    }
}
