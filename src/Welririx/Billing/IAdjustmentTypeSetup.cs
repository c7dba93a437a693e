using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The setup of a kind of adjustment.</summary>
    public interface IAdjustmentTypeSetup : IComponent
    {
        string Code { get; }

        string PrintText { get; }
    }
}
