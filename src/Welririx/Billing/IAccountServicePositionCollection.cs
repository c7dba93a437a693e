using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The meter positions of an account service.</summary>
    public interface IAccountServicePositionCollection : IComponentCollection, IEnumerable<IAccountServicePosition>
    {
        IAccountServicePosition this[int index] { get; }
    }
}
