using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The setup of a budget billing plan.</summary>
    public interface IBudgetBillingPlanSetup : IComponent
    {
        string Code { get; }
    }
}
