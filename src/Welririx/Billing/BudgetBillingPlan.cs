/*
 * Maps an account's budget billing plan row: its key, its bill type and setup references, its
 * status, its plan dates and its plan-year variance. Each value is read and written through the
 * BusinessComponent column accessors.
 */
using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A budget billing plan of an account.</summary>
    public class BudgetBillingPlan : BusinessComponent, IBudgetBillingPlan
    {
        public int BudgetBillingPlanKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public IBillType BillType { get { return Ref<BillType>(); } set { SetRef(value); } }

        public IBudgetBillingPlanSetup BudgetBillingPlanSetup { get { return Ref<BudgetBillingPlanSetup>(); } set { SetRef(value); } }

        /// <summary>
        /// Status is stored as the text of the enum member's name and parsed back with
        /// EnumColumn.Parse, so renaming a BudgetBillingPlanStatus member changes the text written
        /// for it.
        /// </summary>
        public BudgetBillingPlanStatus Status { get { return EnumColumn.Parse<BudgetBillingPlanStatus>(Get<string>()); } set { Set(value.ToString()); } }

        public DateTime PlanStartDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime PlanEndDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime NextSettlementDate { get { return Get<DateTime>(); } set { Set(value); } }

        public decimal PlanYearVarianceBalance { get { return Get<decimal>(); } set { Set(value); } }

        public decimal PlanYearVariancePercentage { get { return Get<decimal>(); } set { Set(value); } }
    }
}
