/*
 * Declares the responsible parties of an account, each effective from a date. The list is read by
 * index or by enumeration and loaded by account key.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The responsible parties of an account.</summary>
    public interface IResponsiblePartyCollection : IComponentCollection, IEnumerable<IResponsibleParty>
    {
        IResponsibleParty this[int index] { get; }

        Result GetResponsiblePartyForAccount(int accountKey);
    }
}
