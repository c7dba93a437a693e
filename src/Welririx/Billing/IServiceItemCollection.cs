using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The items of an account service.</summary>
    public interface IServiceItemCollection : IComponentCollection, IEnumerable<IServiceItem>
    {
        IServiceItem this[int index] { get; }
    }
}
