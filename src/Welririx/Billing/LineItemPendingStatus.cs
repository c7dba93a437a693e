namespace Welririx.Billing
{
    /// <summary>A pending state that a line item can be put in.</summary>
    public enum LineItemPendingStatus
    {
        Requested,
        SupportiveInformationRequired,
        BankruptExemption
    }
}
