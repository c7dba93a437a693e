/*
 * Maps an adjustment row to properties and tells whether it is packaged under a parent, from its
 * ParentAdjustment column, or has children, from the rows whose ParentAdjustment points back at
 * it.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>An adjustment of an account.</summary>
    public class Adjustment : BusinessComponent, IAdjustment
    {
        public int AdjustmentKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public IAdjustmentTypeSetup AdjustmentTypeSetup { get { return Ref<AdjustmentTypeSetup>(); } set { SetRef(value); } }

        public decimal Amount { get { return Get<decimal>(); } set { Set(value); } }

        /// <summary>
        /// Stored as the enum member's name and parsed back with EnumColumn.Parse, so the column
        /// text must match a member name.
        /// </summary>
        public ApprovalStatus Status { get { return EnumColumn.Parse<ApprovalStatus>(Get<string>()); } set { Set(value.ToString()); } }

        public DateTime StatusDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime AddedDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        public IAdjustment ParentAdjustment { get { return Ref<Adjustment>(); } set { SetRef(value); } }

        /// <summary>
        /// Private and read only by IsParentAdjustment; each call of that property asks for this
        /// collection and counts it.
        /// </summary>
        private AdjustmentCollection ChildAdjustments { get { return Children<AdjustmentCollection>("ParentAdjustment"); } }

        /// <summary>An adjustment packaged under a parent.</summary>
        public bool IsChildAdjustment { get { return Get<int>("ParentAdjustment") != NullDefault.IntDefault; } }

        /// <summary>An adjustment that other adjustments are packaged under.</summary>
        public bool IsParentAdjustment { get { return ChildAdjustments.Count > 0; } }
    }
}
