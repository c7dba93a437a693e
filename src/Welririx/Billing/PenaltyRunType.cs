namespace Welririx.Billing
{
    /// <summary>What a penalty run is for: an account, an account's update, or a projection that saves nothing.</summary>
    public enum PenaltyRunType
    {
        Account,
        AccountUpdate,
        AccountProjection
    }
}
