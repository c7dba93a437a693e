/*
 * Declares a list of account alerts that can be read by position and added to, plus a load of one
 * account's alerts filtered by alert definition type.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Alerts raised on accounts.</summary>
    public interface IAccountAlertCollection : IComponentCollection, IEnumerable<IAccountAlert>
    {
        IAccountAlert this[int index] { get; }

        void Add(IAccountAlert alert);

        Result LoadDefinitionTypeAccountAlertSummary(int accountKey, AlertDefinitionType type);
    }
}
