using System;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Property;

namespace Welririx.Billing
{
    /// <summary>A delinquency of an account for one bill type, moving through the milestones; it may be in collections or under a lien.</summary>
    public class AccountDelinquency : BusinessComponent, IAccountDelinquency
    {
        public int AccountDelinquencyKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public IBillType BillType { get { return Ref<BillType>(); } set { SetRef(value); } }

        public IDelinquencyMilestone Milestone { get { return Ref<DelinquencyMilestone>(); } set { SetRef(value); } }

        /// <summary>The level of the milestone the delinquency is at.</summary>
        public int Level { get { return Milestone.Level; } }

        public ICollections Collections { get { return Ref<Collections>(); } set { SetRef(value); } }

        public ILien AddressLien { get { return Ref<Lien>(); } set { SetRef(value); } }

        public ILien ParcelLien { get { return Ref<Lien>(); } set { SetRef(value); } }

        public decimal DelinquencyEntryAmount { get { return Get<decimal>(); } set { Set(value); } }

        public DateTime DelinquencyEntryDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime MilestoneEntryDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime MilestoneDueDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime NextMilestoneDate { get { return Get<DateTime>(); } set { Set(value); } }

        public int ExtensionDays { get { return Get<int>(); } set { Set(value); } }

        public bool IsInHold { get { return Get<bool>(); } set { Set(value); } }

        public string Comments { get { return Get<string>(); } set { Set(value); } }

        /// <summary>What the account owes today on its bills of the delinquency's bill type that are delinquent.</summary>
        public Result GetDelinquentBalance(ref decimal balance)
        {
            return GetDelinquentBalance(ServerApplication.GetDateNow(), ref balance);
        }

        /// <summary>What the account owes on its bills of the delinquency's bill type that were delinquent on the date.</summary>
        public Result GetDelinquentBalance(DateTime asOf, ref decimal balance)
        {
            BillCollection bills = new BillCollection();
            Result result = bills.Load(new DBOperativeCollection
            {
                new IDOperativeByCommonID("Billing", "Bill.Account", ComparisonOperator.Equals, Get<int>("Account")),
                new IDOperativeByCommonID("Billing", "Bill.BillType", ComparisonOperator.Equals, Get<int>("BillType")),
                new IDOperativeByCommonID("Billing", "Bill.DelinquentDate", ComparisonOperator.LessThanOrEqual, asOf)
            });
            balance = bills.Sum(b => b.CurrentUnpaidAmount(false));
            return result;
        }

        /// <summary>What is still owed of the debt that was delinquent when the account entered delinquency.</summary>
        public Result GetDelinquentEntryBalance(ref decimal balance)
        {
            return GetDelinquentBalance(DelinquencyEntryDate, ref balance);
        }

        /// <summary>Moves the delinquency to the next milestone.</summary>
        public Result Increment()
        {
            return MoveToLevel(Level + 1);
        }

        /// <summary>Moves the delinquency back to the previous milestone.</summary>
        public Result Decrement()
        {
            return MoveToLevel(Level - 1);
        }

        /// <summary>Puts the delinquency at the milestone of the level, reached today; an error when there is none.</summary>
        private Result MoveToLevel(int level)
        {
            DelinquencyMilestoneCollection milestones = new DelinquencyMilestoneCollection { Level = level };
            milestones.Load();
            if (milestones.Count == 0)
                return new Result(this, 1, ResultSeverity.Error, "There is no delinquency milestone at level " + level);
            DelinquencyMilestone milestone = (DelinquencyMilestone)milestones[0];
            DateTime today = ServerApplication.GetDateToday();
            Milestone = milestone;
            MilestoneEntryDate = today;
            MilestoneDueDate = today.AddDays(Math.Max(milestone.DaysDue, 0));
            NextMilestoneDate = MilestoneDueDate.AddDays(Math.Max(ExtensionDays, 0));
            return Update();
        }

        public Result EnableHold()
        {
            IsInHold = true;
            return Update();
        }

        public Result DisableHold()
        {
            IsInHold = false;
            return Update();
        }
    }
}
