using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Budget billing plans of an account.</summary>
    public interface IBudgetBillingPlanCollection : IComponentCollection, IEnumerable<IBudgetBillingPlan>
    {
        IBudgetBillingPlan this[int index] { get; }

        int Account { get; set; }
    }
}
