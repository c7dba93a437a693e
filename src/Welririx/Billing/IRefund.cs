using System;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A refund to an account, approved before it is billed.</summary>
    public interface IRefund : IComponent
    {
        int RefundKey { get; set; }

        decimal RefundAmount { get; }

        ILineItemSetup RefundLineItemSetup { get; }

        ApprovalStatus Status { get; }

        DateTime StatusDateTime { get; }

        IEmployee StatusBy { get; }
    }
}
