/*
 * Declares an account's log entries. GetRecentLogs loads them, and withinDays and days narrow the
 * load to recent entries.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Log entries of an account.</summary>
    public interface ILogCollection : IComponentCollection, IEnumerable<ILog>
    {
        ILog this[int index] { get; }

        Result GetRecentLogs(int accountKey, bool withinDays, int days);
    }
}
