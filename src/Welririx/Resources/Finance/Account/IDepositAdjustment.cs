using System;
using Welririx.Billing;
using Welririx.Core.Business;

namespace Welririx.Resources.Finance.Account
{
    /// <summary>An adjustment of an account's deposits, approved before it is billed.</summary>
    public interface IDepositAdjustment : IComponent
    {
        int DepositAdjustmentKey { get; set; }

        IAdjustmentTypeSetup AdjustmentTypeSetup { get; }

        decimal Amount { get; }

        ApprovalStatus Status { get; }

        DateTime StatusDateTime { get; }
    }
}
