using System;
using Welririx.Billing;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
    /// <summary>A meter reading route, read in its reading cycle.</summary>
    public class Route : BusinessComponent, IRoute
    {
        public int RouteKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public string RouteId { get { return Get<string>(); } set { Set(value); } }

        public CodeValue ReadingCycle { get { return new CodeValue("ReadingCycle", () => Get<string>("ReadingCycle"), v => Set(v, "ReadingCycle")); } }

        /// <summary>When the route is next to be read.</summary>
        public DateTime NextScheduledDateTime { get { return Get<DateTime>(); } set { Set(value); } }
    }
}
