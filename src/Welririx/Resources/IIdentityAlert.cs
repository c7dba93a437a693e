using System;
using Welririx.Billing;
using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>An alert raised on an identity, in force from its effective date until it expires.</summary>
    public interface IIdentityAlert : IComponent
    {
        int IdentityAlertKey { get; set; }

        IAlertDefinition AlertDefinition { get; }

        string AlertType { get; }

        string AppendedAlertText { get; }

        string Comments { get; }

        DateTime EffectiveDate { get; }

        DateTime ExpireDate { get; }
    }
}
