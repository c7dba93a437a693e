/*
 * Exposes an identity alert as properties. The key maps to PrimaryKey, AlertDefinition is a
 * reference to an AlertDefinition component, and the other properties read and write their values
 * through the base component's Get and Set.
 */
using System;
using Welririx.Billing;
using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>An alert raised on an identity, in force from its effective date until it expires.</summary>
    public class IdentityAlert : BusinessComponent, IIdentityAlert
    {
        public int IdentityAlertKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public IAlertDefinition AlertDefinition { get { return Ref<AlertDefinition>(); } set { SetRef(value); } }

        public string AlertType { get { return Get<string>(); } set { Set(value); } }

        public string AppendedAlertText { get { return Get<string>(); } set { Set(value); } }

        public string Comments { get { return Get<string>(); } set { Set(value); } }

        public DateTime EffectiveDate { get { return Get<DateTime>(); } set { Set(value); } }

        /// <summary>
        /// ExpireDate ends the span that EffectiveDate begins.
        /// </summary>
        public DateTime ExpireDate { get { return Get<DateTime>(); } set { Set(value); } }
    }
}
