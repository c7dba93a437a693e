/*
 * The alerts of the identity whose key is set in Identity, loaded with Load and added to one by
 * one.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>Alerts raised on an identity.</summary>
    public interface IIdentityAlertCollection : IComponentCollection, IEnumerable<IIdentityAlert>
    {
        int Identity { get; set; }

        void Add(IIdentityAlert alert);

        Result Load(bool unresolvedOnly);
    }
}
