/*
 * Declares an account's deposit adjustments, loaded either as the pending ones or as the completed
 * ones.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Deposit adjustments of an account.</summary>
    public interface IDepositAdjustmentCollection : IComponentCollection, IEnumerable<IDepositAdjustment>
    {
        IDepositAdjustment this[int index] { get; }

        Result GetPendingDepositAdjustments(int accountKey);

        /// <summary>
        /// withinDays and days limit the load to a recent window, and maxRecords caps the row
        /// count.
        /// </summary>
        Result GetCompletedDepositAdjustments(int accountKey, bool withinDays, int days, int maxRecords);
    }
}
