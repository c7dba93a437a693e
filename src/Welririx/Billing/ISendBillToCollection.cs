/*
 * Declares where an account's bills are sent, read by index. One load takes the account key, and
 * the other loads the entries that take effect in the future.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Where an account's bills are sent.</summary>
    public interface ISendBillToCollection : IComponentCollection, IEnumerable<ISendBillTo>
    {
        ISendBillTo this[int index] { get; }

        Result GetSendBillToForAccount(int accountKey);

        Result GetFutureSendBillToForAccount(int accountKey);
    }
}
