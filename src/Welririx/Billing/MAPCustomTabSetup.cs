/*
 * Reads the custom tab setup row with the lowest key and exposes its key and visibility, both
 * read-only.
 */
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>The setup of the account viewer's custom tab: whether it shows.</summary>
    public class MAPCustomTabSetup : BusinessComponent, IMAPCustomTabSetup
    {
        public int MAPCustomTabSetupKey { get { return PrimaryKey; } }

        public bool IsVisible { get { return Get<bool>(); } }

        public Result GetMAPCustomTabSetup()
        {
            // Clears first so values from an earlier load don't stay behind when no row is found.
            Clear();
            DataTable table = Database.Query("SELECT * FROM MAPCustomTabSetup ORDER BY MAPCustomTabSetupKey LIMIT 1");
            if (table.Rows.Count == 0)
                return new Result(this, Result.NoDataFound, ResultSeverity.Info, "No custom tab setup");
            Fill(table.Rows[0]);
            return Result.Success;
        }
    }
}
