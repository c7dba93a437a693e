namespace Welririx.Billing
{
    /// <summary>Where an adjustment or refund stands in its approval.</summary>
    public enum ApprovalStatus
    {
        Submitted,
        PendingApproval,
        Approved,
        PreApproved,
        Rejected
    }
}
