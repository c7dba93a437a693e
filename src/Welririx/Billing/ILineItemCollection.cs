using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Line items, loaded for a bill or as an account's unpaid ones.</summary>
    public interface ILineItemCollection : IComponentCollection, IEnumerable<ILineItem>
    {
        ILineItem this[int index] { get; }

        Result LoadUnpaidLineItems(int accountKey, int billTypeKey);
    }
}
