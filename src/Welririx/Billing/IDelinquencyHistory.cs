/*
 * Declares a read-only record of a resolved delinquency. It holds the entry date, amount and
 * balance, the milestone and level the delinquency reached with that step's dates and reason, any
 * collections placement and address or parcel liens, and who resolved it and when. Only the key
 * can be set.
 */
using System;
using Welririx.Core.Business;
using Welririx.Property;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A delinquency of an account as it stood when it was resolved.</summary>
    public interface IDelinquencyHistory : IComponent
    {
        int DelinquencyHistoryKey { get; set; }

        ICollections Collections { get; }

        ILien AddressLien { get; }

        ILien ParcelLien { get; }

        IDelinquencyMilestone Milestone { get; }

        int Level { get; }

        decimal DelinquencyEntryAmount { get; }

        decimal DelinquencyEntryBalance { get; }

        DateTime DelinquencyEntryDate { get; }

        decimal DelinquentAmount { get; }

        bool OnHold { get; }

        int ExtensionDays { get; }

        DateTime MilestoneDueDate { get; }

        DateTime MilestoneEntryDate { get; }

        string MilestoneEntryReason { get; }

        IEmployee ResolvedBy { get; }

        DateTime ResolvedDate { get; }
    }
}
