/*
 * Holds budget billing plans, with the account key kept as a load filter through GetFilter and
 * SetFilter.
 */
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Budget billing plans of an account.</summary>
    public class BudgetBillingPlanCollection : BusinessCollection<BudgetBillingPlan, IBudgetBillingPlan>, IBudgetBillingPlanCollection
    {
        public int Account { get { return GetFilter<int>(); } set { SetFilter(value); } }
    }
}
