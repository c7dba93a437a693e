/*
 * Declares one service of an account: its options, its start, stop and suspension dates, its meter
 * positions and service items, and reads of its meters, readings and consumption.
 */
using System;
using Welririx.AssetManagement.Water;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A service of an account (water, sewer, storm...), from its start to its stop, and the meters it bills from.</summary>
    public interface IAccountService : IComponent
    {
        int AccountServiceKey { get; set; }

        IAccount Account { get; }

        IServiceOptions ServiceOptions { get; }

        DateTime StartDateTime { get; }

        DateTime StopDateTime { get; }

        DateTime SuspendFromDate { get; }

        DateTime SuspendToDate { get; }

        IAccountServicePositionCollection AccountServicePositions { get; }

        IServiceItemCollection ServiceItems { get; }

        /// <summary>
        /// Typed as IComponentCollection, not as a meter collection, so callers must cast the
        /// items.
        /// </summary>
        IComponentCollection LatestServiceMeters { get; }

        IComponentCollection AllServiceMeters { get; }

        void SetMeterIDDisplay(string meterID);

        Result CopyFrom(IAccountService source);

        Result GetCycleReadings(DateTime fromDate, ref IMeterReadingCollection readings);

        /// <summary>
        /// Fills a jagged array and the unit caption through ref parameters; frequency is passed as
        /// a plain int.
        /// </summary>
        Result GetConsumptionData(ref double[][] consumptionData, int frequency, DateTime startDate, ref string unitCaption);
    }
}
