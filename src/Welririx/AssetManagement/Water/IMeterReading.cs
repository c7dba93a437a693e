using System;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.Water
{
    /// <summary>A reading of a meter: when it was taken and the billable usage it gave.</summary>
    public interface IMeterReading : IComponent
    {
        int ReadingKey { get; set; }

        DateTime ReadingDateTime { get; }

        double BillableUsageInCubicFeet { get; set; }
    }
}
