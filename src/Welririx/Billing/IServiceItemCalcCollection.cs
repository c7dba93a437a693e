using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The calculations of a service item.</summary>
    public interface IServiceItemCalcCollection : IComponentCollection, IEnumerable<IServiceItemCalc>
    {
        IServiceItemCalc this[int index] { get; }
    }
}
