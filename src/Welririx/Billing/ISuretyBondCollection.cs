using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Surety bonds, of an account or expiring soon.</summary>
    public interface ISuretyBondCollection : IComponentCollection, IEnumerable<ISuretyBond>
    {
        ISuretyBond this[int index] { get; }

        Result LoadExpiringSuretyBond(int days);
    }
}
