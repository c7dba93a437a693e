/*
 * A list of contacts that can be indexed, enumerated as IContact and added to.
 */
using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>A list of contacts.</summary>
    public interface IContactCollection : IComponentCollection, IEnumerable<IContact>
    {
        IContact this[int index] { get; }

        void Add(IContact contact);
    }
}
