namespace Welririx.Billing
{
    /// <summary>A deposit adjustment, as the billing code names it.</summary>
    public interface IDepositAdjustment : Welririx.Resources.Finance.Account.IDepositAdjustment
    {
    }
}
