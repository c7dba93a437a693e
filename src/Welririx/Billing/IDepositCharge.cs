using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A deposit charged to an account, which can be waived while it is unpaid.</summary>
    public interface IDepositCharge : IComponent
    {
        int DepositChargeKey { get; set; }

        decimal Amount { get; }

        ILineItemSetup LineItemSetup { get; }

        IEmployee WaivedBy { get; }

        IComments Comments { get; }

        Result IsWaiveable(ref bool waiveable);

        Result WaiveDepositCharge();
    }
}
