using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>One-off charges of an account.</summary>
    public class OneoffChargeCollection : BusinessCollection<OneoffCharge, IOneoffCharge>, IOneoffChargeCollection
    {
        private static readonly string[,] s_DetailColumns =
        {
            { "ONEOFFCHARGEKEY", "OneoffCharge.OneoffChargeKey" },
            { "LINEITEM", "OneoffCharge.LineItemSetup.Code" },
            { "Description", "OneoffCharge.LineItemSetup.Description" },
            { "CHARGEDBY", "OneoffCharge.ChargedBy" },
            { "CHARGEDDTTM", "OneoffCharge.ChargedDateTime" },
            { "QUANTITY", "OneoffCharge.Quantity" },
            { "AMOUNT", "OneoffCharge.Amount" },
            { "FULLYPAIDSTAT", "OneoffCharge.FullyPaidStat" }
        };

        public int Account { get { return GetFilter<int>(); } set { SetFilter(value); } }

        /// <summary>Loads the account's one-off charges that are not billed yet, latest first.</summary>
        public Result GetPendingOneoffCharges(int accountKey)
        {
            return Load(null,
                BillingQuery.Where(BillingQuery.Is("OneoffCharge.Account", accountKey), BillingQuery.Op("OneoffCharge.IsBilled", ComparisonOperator.NotEquals, true)),
                BillingQuery.OrderBy("OneoffCharge.ChargedDateTime", OrderByDirection.Descending));
        }

        /// <summary>Fills a data set with one row per one-off charge of the account set in Account, latest first.</summary>
        public Result LoadDetailOneoffCharges(ref DataSet charges)
        {
            charges = BillingQuery.SelectSet("OneoffCharge", s_DetailColumns,
                BillingQuery.Where(BillingQuery.Is("OneoffCharge.Account", Account)),
                BillingQuery.OrderBy("OneoffCharge.ChargedDateTime", OrderByDirection.Descending));
            return Result.Success;
        }
    }
}

namespace Welririx.Billing
{
    /// <summary>
    /// The same collection under the moniker Welririx.Billing.OneOffChargeCollection. It sits in
    /// this file because a file of its own would differ from this one's name only by case.
    /// </summary>
    public class OneOffChargeCollection : OneoffChargeCollection
    {
    }
}
