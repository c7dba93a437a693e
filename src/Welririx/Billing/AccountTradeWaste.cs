/*
 * Reads an account's newest trade waste row with a parameterized query and fills this component
 * from it.
 */
using System;
using System.Data;
using Npgsql;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>The trade waste information of an account.</summary>
    public class AccountTradeWaste : BusinessComponent, IAccountTradeWaste
    {
        public int AccountTradeWasteKey { get { return PrimaryKey; } }

        public string Description { get { return Get<string>(); } }

        public DateTime StartDate { get { return Get<DateTime>(); } }

        public Result GetLastTradeWasteByAccountKey(int accountKey)
        {
            // Clearing first means no earlier row's values remain when nothing is found.
            Clear();
            // Newest means the highest AccountTradeWasteKey; LIMIT 1 keeps just that row.
            DataTable table = Database.Query("SELECT * FROM AccountTradeWaste WHERE Account = @account ORDER BY AccountTradeWasteKey DESC LIMIT 1",
                new[] { new NpgsqlParameter("@account", accountKey) });
            // An account without rows gives an informational NoDataFound result, not an error, and
            // leaves the component empty.
            if (table.Rows.Count == 0)
                return new Result(this, Result.NoDataFound, ResultSeverity.Info, "No trade waste for account " + accountKey);
            Fill(table.Rows[0]);
            return Result.Success;
        }
    }
}
