using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The setup of a kind of line item: its code, texts and type.</summary>
    public interface ILineItemSetup : IComponent
    {
        string Code { get; set; }

        string PrintText { get; set; }

        LineItemSetupTypeIndicator TypeIndicator { get; set; }
    }
}
