/*
 * Declares an account's disputes, loaded either as the pending ones or as resolved ones limited by
 * a day window or a row cap.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Disputes of an account.</summary>
    public interface IDisputeCollection : IComponentCollection, IEnumerable<IDispute>
    {
        IDispute this[int index] { get; }

        Result GetPendingDispute(int accountKey);

        Result GetResolvedDispute(int accountKey, bool withinDays, int days, int maxRecords);
    }
}
