using System;
using Welririx.Billing;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
    /// <summary>A meter reading route, read in its reading cycle.</summary>
    public interface IRoute : IComponent
    {
        int RouteKey { get; set; }

        string RouteId { get; }

        CodeValue ReadingCycle { get; }

        DateTime NextScheduledDateTime { get; }
    }
}
