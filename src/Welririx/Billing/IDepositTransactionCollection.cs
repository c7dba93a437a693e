/*
 * Declares an account's deposit transactions, read by index or by enumeration. Account holds the
 * key of the account the list is for.
 */
using System.Collections.Generic;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Deposit transactions of an account.</summary>
    public interface IDepositTransactionCollection : IComponentCollection, IEnumerable<IDepositTransaction>
    {
        IDepositTransaction this[int index] { get; }

        int Account { get; set; }
    }
}
