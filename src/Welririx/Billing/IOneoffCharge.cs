using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A one-off charge to an account, billed on its next bill.</summary>
    public interface IOneoffCharge : IComponent
    {
        int OneoffChargeKey { get; set; }

        decimal Amount { get; }

        ILineItemSetup LineItemSetup { get; }
    }
}
