namespace Welririx.Billing
{
    /// <summary>The status of a bankruptcy.</summary>
    public enum BankruptcyStatus
    {
        Pending,
        Petition,
        Granted
    }
}
