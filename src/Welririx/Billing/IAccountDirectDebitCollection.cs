/*
 * Declares direct debits with positional access and a load for one account by key.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Direct debits of accounts.</summary>
    public interface IAccountDirectDebitCollection : IComponentCollection, IEnumerable<IAccountDirectDebit>
    {
        IAccountDirectDebit this[int index] { get; }

        Result LoadAccountDirectDebit(int accountKey);
    }
}
