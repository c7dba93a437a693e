namespace Welririx.Billing
{
    /// <summary>What an alert definition is for: accounts or identities.</summary>
    public enum AlertDefinitionType
    {
        Account,
        Identity
    }
}
