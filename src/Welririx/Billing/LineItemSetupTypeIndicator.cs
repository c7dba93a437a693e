namespace Welririx.Billing
{
    /// <summary>The kind of a line item setup, by its type number.</summary>
    public enum LineItemSetupTypeIndicator
    {
        Charge = 1,
        Penalty = 2,
        Adjustment = 3,
        Deposit = 4,
        Deposits = Deposit,
        Payment = 5,
        OutPutAsOpen = 6,
        Refund = 9
    }
}
