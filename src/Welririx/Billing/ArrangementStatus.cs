namespace Welririx.Billing
{
    /// <summary>The status of a payment arrangement.</summary>
    public enum ArrangementStatus
    {
        Created,
        InNotice,
        Broken,
        Satisfied,
        UnArranged
    }
}
