/*
 * Maps a resolved delinquency row. It holds links to collections, to an address lien, to a parcel
 * lien and to a milestone, along with the entry amounts and dates, the hold and extension state,
 * and who resolved the delinquency and when. Each property reads and writes its column through the
 * BusinessComponent accessors; references are resolved by Ref and stored by SetRef.
 */
using System;
using Welririx.Core.Business;
using Welririx.Property;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A delinquency of an account as it stood when it was resolved.</summary>
    public class DelinquencyHistory : BusinessComponent, IDelinquencyHistory
    {
        public int DelinquencyHistoryKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public ICollections Collections { get { return Ref<Collections>(); } set { SetRef(value); } }

        /// <summary>
        /// AddressLien and ParcelLien are both Lien references but separate properties.
        /// DelinquencyHistoryCollection counts a row as lien history when either of them is set.
        /// </summary>
        public ILien AddressLien { get { return Ref<Lien>(); } set { SetRef(value); } }

        public ILien ParcelLien { get { return Ref<Lien>(); } set { SetRef(value); } }

        public IDelinquencyMilestone Milestone { get { return Ref<DelinquencyMilestone>(); } set { SetRef(value); } }

        public int Level { get { return Get<int>(); } set { Set(value); } }

        public decimal DelinquencyEntryAmount { get { return Get<decimal>(); } set { Set(value); } }

        public decimal DelinquencyEntryBalance { get { return Get<decimal>(); } set { Set(value); } }

        public DateTime DelinquencyEntryDate { get { return Get<DateTime>(); } set { Set(value); } }

        public decimal DelinquentAmount { get { return Get<decimal>(); } set { Set(value); } }

        public bool OnHold { get { return Get<bool>(); } set { Set(value); } }

        public int ExtensionDays { get { return Get<int>(); } set { Set(value); } }

        public DateTime MilestoneDueDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime MilestoneEntryDate { get { return Get<DateTime>(); } set { Set(value); } }

        public string MilestoneEntryReason { get { return Get<string>(); } set { Set(value); } }

        public IEmployee ResolvedBy { get { return Ref<Employee>(); } set { SetRef(value); } }

        /// <summary>
        /// The collection orders by ResolvedDate by default, and GetResolvedDelinquencyHistory
        /// loads only rows where it is set.
        /// </summary>
        public DateTime ResolvedDate { get { return Get<DateTime>(); } set { Set(value); } }
    }
}
