using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>An adjustment of an account, approved before it is billed; adjustments may be packaged under a parent.</summary>
    public interface IAdjustment : IComponent
    {
        int AdjustmentKey { get; set; }

        IAdjustmentTypeSetup AdjustmentTypeSetup { get; }

        decimal Amount { get; }

        ApprovalStatus Status { get; }

        DateTime StatusDateTime { get; }

        DateTime AddedDateTime { get; }

        IAdjustment ParentAdjustment { get; }

        bool IsChildAdjustment { get; }

        bool IsParentAdjustment { get; }
    }
}
