using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The status changes of a payment arrangement.</summary>
    public interface IArrangementStatusHistoryCollection : IComponentCollection, IEnumerable<IArrangementStatusHistory>
    {
        IArrangementStatusHistory this[int index] { get; }
    }
}
