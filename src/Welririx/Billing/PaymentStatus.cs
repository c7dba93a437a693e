namespace Welririx.Billing
{
    /// <summary>The status of a payment, held by name in Payment.Status (none while it stands).</summary>
    public enum PaymentStatus
    {
        Reversed,
        Voided
    }
}
