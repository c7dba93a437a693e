/*
 * Loads work orders for one address or account through the collection's Load, in two forms:
 * uncompleted ones in ascending WorkOrderKey order, and completed ones with the latest completion
 * first. Both methods start their where list from AtAddressOrAccount and then add completion-date
 * tests. The completed form can also limit results to recent days and trims the loaded Items to a
 * maximum count.
 */
using Welririx.Property;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.WorkManagement
{
    /// <summary>A list of work orders.</summary>
    public class WorkOrderCollection : BusinessCollection<WorkOrder, IWorkOrder>, IWorkOrderCollection
    {
        private const string Family = "WorkManagement";

        public Result GetUncompletedWOs(int addressKey, int accountKey)
        {
            DBOperativeCollection where = AtAddressOrAccount(addressKey, accountKey);
            where.Add(new IDOperativeByCommonID(Family, "WorkOrder.CompletedDateTime", ComparisonOperator.Equals, null));
            DBOperativeCollection order = new DBOperativeCollection
            {
                new IDOperativeByCommonID(Family, "WorkOrder.WorkOrderKey", OrderByDirection.Ascending)
            };
            return Load(null, where, order);
        }

        public Result GetCompletedWOs(int addressKey, int accountKey, bool byDays, int days, int maxRecords)
        {
            DBOperativeCollection where = AtAddressOrAccount(addressKey, accountKey);
            where.Add(new IDOperativeByCommonID(Family, "WorkOrder.CompletedDateTime", ComparisonOperator.NotEquals, null));
            if (byDays)
                where.Add(new IDOperativeByCommonID(Family, "WorkOrder.CompletedDateTime", ComparisonOperator.GreaterThanOrEqual, ServerApplication.GetDateToday().AddDays(-days)));
            DBOperativeCollection order = new DBOperativeCollection
            {
                new IDOperativeByCommonID(Family, "WorkOrder.CompletedDateTime", OrderByDirection.Descending)
            };
            Result result = Load(null, where, order);
            // Trimming runs after Load, so the query fetches every match. Because the order is
            // latest first, removing from the end drops the oldest: 7 loaded with maxRecords 5
            // leaves the 5 latest. A maxRecords of zero or less keeps all of them.
            while (maxRecords > 0 && Items.Count > maxRecords)
                Items.RemoveAt(Items.Count - 1);
            return result;
        }

        private static DBOperativeCollection AtAddressOrAccount(int addressKey, int accountKey)
        {
            DBOperativeCollection either = new DBOperativeCollection
            {
                new IDOperativeByCommonID(Family, "WorkOrder.Address", ComparisonOperator.Equals, addressKey),
                new IDOperativeByCommonID(Family, "WorkOrder.Account", ComparisonOperator.Equals, accountKey)
            };
            // The address and account tests sit in one nested group, built with Concatinator.Or
            // and Concatinator.And, so the completion tests added later sit beside the group
            // rather than inside it.
            return new DBOperativeCollection { new IDOpNestCollection(either, Concatinator.Or, Concatinator.And) };
        }
    }
}
