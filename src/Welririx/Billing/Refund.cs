/*
 * Maps a refund: its key, its amount, the line item setup it is booked under, and its approval
 * status with when and by whom it was set.
 */
using System;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A refund to an account.</summary>
    public class Refund : BusinessComponent, IRefund
    {
        public int RefundKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public decimal RefundAmount { get { return Get<decimal>(); } set { Set(value); } }

        public ILineItemSetup RefundLineItemSetup { get { return Ref<LineItemSetup>(); } set { SetRef(value); } }

        /// <summary>
        /// Stored as the status name and parsed back with EnumColumn.Parse.
        /// </summary>
        public ApprovalStatus Status { get { return EnumColumn.Parse<ApprovalStatus>(Get<string>()); } set { Set(value.ToString()); } }

        public DateTime StatusDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        public IEmployee StatusBy { get { return Ref<Employee>(); } set { SetRef(value); } }
    }
}
