/*
 * Declares adjustments with positional access and Add, and two loads by account key. One loads
 * pending adjustments; the other loads completed ones, optionally limited to recent days and
 * capped at maxRecords.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Adjustments of an account.</summary>
    public interface IAdjustmentCollection : IComponentCollection, IEnumerable<IAdjustment>
    {
        IAdjustment this[int index] { get; }

        void Add(IAdjustment adjustment);

        Result GetPendingAccountAdjustments(int accountKey);

        Result GetCompletedAdjustment(int accountKey, bool withinDays, int days, int maxRecords);
    }
}
