/*
 * Declares one delinquency of an account for a single bill type. It holds the milestone and level,
 * entry and due dates, links to collections and liens, a hold state, and operations that move the
 * level or switch the hold. Balances come back through ref decimals alongside a Result.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Property;

namespace Welririx.Billing
{
    /// <summary>A delinquency of an account for one bill type, moving through the milestones; it may be in collections or under a lien.</summary>
    public interface IAccountDelinquency : IComponent
    {
        int AccountDelinquencyKey { get; set; }

        IBillType BillType { get; }

        IDelinquencyMilestone Milestone { get; }

        int Level { get; }

        ICollections Collections { get; }

        ILien AddressLien { get; }

        ILien ParcelLien { get; }

        decimal DelinquencyEntryAmount { get; }

        DateTime DelinquencyEntryDate { get; }

        DateTime MilestoneEntryDate { get; }

        DateTime MilestoneDueDate { get; }

        DateTime NextMilestoneDate { get; }

        int ExtensionDays { get; }

        bool IsInHold { get; }

        string Comments { get; }

        Result GetDelinquentBalance(ref decimal balance);

        /// <summary>
        /// Overload that takes an as-of date; the overload above takes none.
        /// </summary>
        Result GetDelinquentBalance(DateTime asOf, ref decimal balance);

        Result GetDelinquentEntryBalance(ref decimal balance);

        /// <summary>
        /// Increment and Decrement take no step size or target level.
        /// </summary>
        Result Increment();

        Result Decrement();

        Result EnableHold();

        Result DisableHold();
    }
}
