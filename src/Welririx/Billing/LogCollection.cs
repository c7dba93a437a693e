using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Log entries of an account.</summary>
    public class LogCollection : BusinessCollection<Log, ILog>, ILogCollection
    {
        /// <summary>Loads the account's log entries, latest first; with withinDays only those from the last days.</summary>
        public Result GetRecentLogs(int accountKey, bool withinDays, int days)
        {
            DBOperativeCollection where = BillingQuery.Where(BillingQuery.Is("Log.Account", accountKey));
            BillingQuery.AddWithinDays(where, "Log.LogFromDate", withinDays, days);
            return Load(null, where, new DBOperativeCollection(new[] {
                new IDOperativeByCommonID("Billing", "Log.LogFromDate", OrderByDirection.Descending),
                new IDOperativeByCommonID("Billing", "Log.LogKey", OrderByDirection.Descending) }));
        }
    }
}
