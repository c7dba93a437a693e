/*
 * Loads an account's service requests by the IsResolved flag: pending ones by number, resolved
 * ones latest first, optionally limited to a recent window and a count.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.CRM
{
    /// <summary>A list of service requests.</summary>
    public class ServiceRequestCollection : BusinessCollection<ServiceRequest, IServiceRequest>, IServiceRequestCollection
    {
        private const string Family = "CRM";

        public Result GetPendingServiceRequests(int accountKey)
        {
            DBOperativeCollection where = new DBOperativeCollection
            {
                new IDOperativeByCommonID(Family, "ServiceRequest.Account", ComparisonOperator.Equals, accountKey),
                new IDOperativeByCommonID(Family, "ServiceRequest.IsResolved", ComparisonOperator.NotEquals, "Y")
            };
            DBOperativeCollection order = new DBOperativeCollection
            {
                new IDOperativeByCommonID(Family, "ServiceRequest.ServiceRequestKey", OrderByDirection.Ascending)
            };
            return Load(null, where, order);
        }

        public Result GetCompletedServiceRequests(int accountKey, bool byDays, int days, int maxRecords)
        {
            DBOperativeCollection where = new DBOperativeCollection
            {
                new IDOperativeByCommonID(Family, "ServiceRequest.Account", ComparisonOperator.Equals, accountKey),
                new IDOperativeByCommonID(Family, "ServiceRequest.IsResolved", ComparisonOperator.Equals, "Y")
            };
            // With days = 7 only requests resolved on or after seven days before today remain;
            // without byDays, days is ignored.
            if (byDays)
                where.Add(new IDOperativeByCommonID(Family, "ServiceRequest.ResolvedDateTime", ComparisonOperator.GreaterThanOrEqual, ServerApplication.GetDateToday().AddDays(-days)));
            DBOperativeCollection order = new DBOperativeCollection
            {
                new IDOperativeByCommonID(Family, "ServiceRequest.ResolvedDateTime", OrderByDirection.Descending)
            };
            // Load keeps this where, date bound included, so a later plain Load repeats it, but
            // not the trimming below.
            Result result = Load(null, where, order);
            // The order is latest first, so removing from the end drops the oldest: 12 loaded with
            // maxRecords 5 keeps the 5 latest; 0 or less keeps all, and trimming runs only after
            // the query has read its rows.
            while (maxRecords > 0 && Items.Count > maxRecords)
                Items.RemoveAt(Items.Count - 1);
            return result;
        }
    }
}
