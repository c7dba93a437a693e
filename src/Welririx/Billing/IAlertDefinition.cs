using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A kind of alert that can be raised on accounts or identities: its code and text.</summary>
    public interface IAlertDefinition : IComponent
    {
        int AlertDefnKey { get; set; }

        string Code { get; }

        string Text { get; }

        AlertDefinitionType Type { get; }
    }
}
