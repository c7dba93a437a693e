/*
 * Loads surety bonds by a window of expiry dates measured from the server's today.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Surety bonds.</summary>
    public class SuretyBondCollection : BusinessCollection<SuretyBond, ISuretyBond>, ISuretyBondCollection
    {
        /// <summary>Loads the bonds that expire from today up to days from today, soonest first.</summary>
        public Result LoadExpiringSuretyBond(int days)
        {
            // With days = 30 the bounds are today and today plus 30, both included; a negative
            // days puts the end of the window before its start.
            return Load(null,
                BillingQuery.Where(
                    BillingQuery.Op("SuretyBond.ExpiryDate", ComparisonOperator.GreaterThanOrEqual, ServerApplication.GetDateToday()),
                    BillingQuery.Op("SuretyBond.ExpiryDate", ComparisonOperator.LessThanOrEqual, ServerApplication.GetDateToday().AddDays(days))),
                BillingQuery.OrderBy("SuretyBond.ExpiryDate", OrderByDirection.Ascending));
        }
    }
}
