/*
 * Declares an account's resolved delinquencies. They can be loaded all together or narrowed to
 * collections or lien history, and every load takes the account key.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The resolved delinquencies of an account.</summary>
    public interface IDelinquencyHistoryCollection : IComponentCollection, IEnumerable<IDelinquencyHistory>
    {
        int Account { get; set; }

        Result LoadAccountDelinquencyHistoryByAccountKey(int accountKey);

        Result LoadAccountCollectionHistoryByAccountKey(int accountKey);

        Result LoadAccountLienHistoryByAccountKey(int accountKey);

        /// <summary>
        /// withinDays and days narrow the load to recent resolutions, and maxRecords caps how many
        /// rows load.
        /// </summary>
        Result GetResolvedDelinquencyHistory(int accountKey, bool withinDays, int days, int maxRecords);
    }
}
