/*
 * Declares a read-only view of one budget billing plan: its bill type, setup, status, plan-year
 * dates and variance figures. Only the key can be set, which lets a plan be named by its key.
 */
using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A budget billing plan of an account for one bill type.</summary>
    public interface IBudgetBillingPlan : IComponent
    {
        int BudgetBillingPlanKey { get; set; }

        IBillType BillType { get; }

        IBudgetBillingPlanSetup BudgetBillingPlanSetup { get; }

        BudgetBillingPlanStatus Status { get; }

        DateTime PlanStartDate { get; }

        DateTime PlanEndDate { get; }

        DateTime NextSettlementDate { get; }

        decimal PlanYearVarianceBalance { get; }

        decimal PlanYearVariancePercentage { get; }
    }
}
