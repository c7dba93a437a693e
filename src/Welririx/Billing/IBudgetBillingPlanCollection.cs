using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Budget billing plans of an account.</summary>
    public interface IBudgetBillingPlanCollection : IComponentCollection, IEnumerable<IBudgetBillingPlan>
    {
        IBudgetBillingPlan this[int index] { get; }

        int Account { get; set; }

        /// <summary>Orders the loaded plans by the property the expression names; .Desc() orders newest first.</summary>
        Core.Result SetOrderBy(System.Linq.Expressions.Expression<System.Func<IBudgetBillingPlan, object>> order);
    }
}
