using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The setup of a budget billing plan.</summary>
    public class BudgetBillingPlanSetup : BusinessComponent, IBudgetBillingPlanSetup
    {
        public string Code { get { return Get<string>(); } set { Set(value); } }
    }
}
