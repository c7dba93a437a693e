/*
 * Maps a deposit adjustment of an account: its adjustment type, its amount, its approval status
 * and the time that status was set.
 */
using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>An adjustment of an account's deposits.</summary>
    public class DepositAdjustment : BusinessComponent, IDepositAdjustment
    {
        public int DepositAdjustmentKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public IAdjustmentTypeSetup AdjustmentTypeSetup { get { return Ref<AdjustmentTypeSetup>(); } set { SetRef(value); } }

        public decimal Amount { get { return Get<decimal>(); } set { Set(value); } }

        /// <summary>
        /// Status is stored as the ApprovalStatus member name, the same text
        /// DepositAdjustmentCollection compares with Rejected.ToString().
        /// </summary>
        public ApprovalStatus Status { get { return EnumColumn.Parse<ApprovalStatus>(Get<string>()); } set { Set(value.ToString()); } }

        public DateTime StatusDateTime { get { return Get<DateTime>(); } set { Set(value); } }
    }
}
