using System;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.Water
{
    /// <summary>A reading of a meter: when it was taken and the billable usage it gave.</summary>
    public class MeterReading : BusinessComponent, IMeterReading
    {
        public int ReadingKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public DateTime ReadingDateTime { get { return Get<DateTime>(); } }

        public double Reading { get { return Get<double>(); } }

        public double BillableUsageInCubicFeet { get { return Get<double>(); } set { Set(value); } }
    }
}
