/*
 * Declares an account's transactions with positional access and a settable Account key.
 */
using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Transactions of an account.</summary>
    public interface IAccountTransactionCollection : IComponentCollection, IEnumerable<IAccountTransaction>
    {
        IAccountTransaction this[int index] { get; }

        int Account { get; set; }
    }
}
