/*
 * Declares an account's bankruptcies with positional access, a settable Account key, and a load
 * that takes the account key as an argument.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Bankruptcies of an account.</summary>
    public interface IBankruptcyCollection : IComponentCollection, IEnumerable<IBankruptcy>
    {
        IBankruptcy this[int index] { get; }

        int Account { get; set; }

        Result GetBankruptcyByAccountKey(int accountKey);
    }
}
