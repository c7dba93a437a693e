using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>An alert raised on an account, with the text added to its definition's.</summary>
    public interface IAccountAlert : IComponent
    {
        int AccountAlertKey { get; set; }

        IAlertDefinition AlertDefinition { get; }

        string AccountAlertType { get; }

        string AppendedAlertText { get; }

        string Comments { get; }
    }
}
