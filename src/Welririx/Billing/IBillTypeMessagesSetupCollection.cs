/*
 * Declares the list of bill messages set for an account, read by index or by enumeration and
 * filled by GetAccountMessages.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Bill messages set for an account.</summary>
    public interface IBillTypeMessagesSetupCollection : IComponentCollection, IEnumerable<IBillTypeMessagesSetup>
    {
        IBillTypeMessagesSetup this[int index] { get; }

        /// <summary>
        /// includePrinted chooses whether messages that were already printed are loaded as well.
        /// </summary>
        Result GetAccountMessages(int accountKey, bool includePrinted);
    }
}
