using System;
using System.Collections.Generic;
using System.Linq;
using Welririx.AssetManagement.Sewer;
using Welririx.AssetManagement.Storm;
using Welririx.AssetManagement.Water;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>A service of an account (water, sewer, storm...), from its start to its stop, and the meters it bills from.</summary>
    public class AccountService : BusinessComponent, IAccountService
    {
        private string m_MeterIDDisplay = "";

        public int AccountServiceKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public IAccount Account { get { return Ref<Account>(); } set { SetRef(value); } }

        public IServiceOptions ServiceOptions { get { return Ref<ServiceOptions>(); } set { SetRef(value); } }

        public DateTime StartDateTime { get { return Get<DateTime>("StartDttm"); } set { Set(value, "StartDttm"); } }

        public DateTime StopDateTime { get { return Get<DateTime>("StopDttm"); } set { Set(value, "StopDttm"); } }

        public DateTime SuspendFromDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime SuspendToDate { get { return Get<DateTime>(); } set { Set(value); } }

        public IAccountServicePositionCollection AccountServicePositions { get { return Children<AccountServicePositionCollection>("AccountService"); } }

        public IServiceItemCollection ServiceItems { get { return Children<ServiceItemCollection>("AccountService"); } }

        /// <summary>The meters at the service's positions that have not stopped, as a collection of the service's kind of meter.</summary>
        public IComponentCollection LatestServiceMeters
        {
            get { return Meters(AccountServicePositions.Where(p => p.StopDateTime == NullDefault.DateTimeDefault)); }
        }

        /// <summary>The meters at all the service's positions, as a collection of the service's kind of meter.</summary>
        public IComponentCollection AllServiceMeters
        {
            get { return Meters(AccountServicePositions); }
        }

        private IComponentCollection Meters(IEnumerable<IAccountServicePosition> positions)
        {
            string table;
            IComponentCollection meters;
            switch (ServiceOptions.AssetType)
            {
                case ServiceDefinitionAssetType.Water:
                    meters = new WaterMeterCollection();
                    table = "WaterMeter";
                    break;
                case ServiceDefinitionAssetType.Sewer:
                    meters = new SewerMeterCollection();
                    table = "SewerMeter";
                    break;
                case ServiceDefinitionAssetType.Storm:
                    meters = new StormMeterCollection();
                    table = "StormMeter";
                    break;
                default:
                    return new WaterMeterCollection();
            }
            DBOperativeCollection anyPosition = new DBOperativeCollection();
            foreach (AccountServicePosition position in positions)
            {
                DBOperativeCollection at = new DBOperativeCollection
                {
                    new IDOperativeByCommonID("Billing", table + ".Address", ComparisonOperator.Equals, position.AddressKey),
                    new IDOperativeByCommonID("Billing", table + ".Position", ComparisonOperator.Equals, position.Position)
                };
                anyPosition.Add(new IDOpNestCollection(at, Concatinator.And, Concatinator.Or));
            }
            if (anyPosition.Count > 0)
                meters.Load(new DBOperativeCollection { new IDOpNestCollection(anyPosition, Concatinator.None, Concatinator.And) });
            return meters;
        }

        /// <summary>What the service grid shows as the service's meter.</summary>
        public string MeterIDDisplay { get { return m_MeterIDDisplay; } }

        public void SetMeterIDDisplay(string meterID)
        {
            m_MeterIDDisplay = meterID;
        }

        /// <summary>Makes this component the service that the source is.</summary>
        public Result CopyFrom(IAccountService source)
        {
            Clear();
            AccountServiceKey = source.AccountServiceKey;
            return LoadByKey();
        }

        /// <summary>Loads into readings the service's readings taken since fromDate, oldest first.</summary>
        public Result GetCycleReadings(DateTime fromDate, ref IMeterReadingCollection readings)
        {
            return readings.Load(null,
                new DBOperativeCollection
                {
                    new IDOperativeByCommonID("Billing", "MeterReading.AccountService", ComparisonOperator.Equals, AccountServiceKey),
                    new IDOperativeByCommonID("Billing", "MeterReading.ReadingDateTime", ComparisonOperator.GreaterThanOrEqual, fromDate)
                },
                new DBOperativeCollection { new IDOperativeByCommonID("Billing", "MeterReading.ReadingDateTime", OrderByDirection.Ascending) });
        }

        /// <summary>
        /// The service's billable usage in frequency periods of equal months that end with this month
        /// (as many months as lie from startDate to this month, shared out), newest period first:
        /// each point is { its first Month + 12 * Year, usage }, the usage empty (DoubleDefault) in a
        /// period without readings, so that every service's points fall on the same months. Null when
        /// there are no readings.
        /// </summary>
        public Result GetConsumptionData(ref double[][] consumptionData, int frequency, DateTime startDate, ref string unitCaption)
        {
            IMeterReadingCollection readings = new MeterReadingCollection();
            Result result = GetCycleReadings(startDate, ref readings);
            unitCaption = "Cubic Feet";
            DateTime today = ServerApplication.GetDateToday();
            int thisMonth = today.Month + 12 * today.Year;
            int months = Math.Max((thisMonth - startDate.Month - 12 * startDate.Year) / Math.Max(frequency, 1), 1);
            // A reading's period: 0 for the one that ends with this month, counting back.
            ILookup<int, double> usage = readings.ToLookup(r => (thisMonth - r.ReadingDateTime.Month - 12 * r.ReadingDateTime.Year) / months, r => r.BillableUsageInCubicFeet);
            consumptionData = readings.Count == 0 ? null : Enumerable.Range(0, frequency)
                .Select(p => new double[] { thisMonth - (p + 1) * months + 1, usage.Contains(p) ? usage[p].Sum() : NullDefault.DoubleDefault })
                .ToArray();
            return result;
        }
    }
}
