/*
 * Loads an account's deposit charges, either as components or as a flat data set.
 * GetPendingDepositCharges takes the account key as a parameter. The two data set loaders instead
 * read the Account filter, so it must be set before they are called. Each data set loader selects
 * one of the column lists below, where every entry pairs an output alias with a property path.
 */
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Deposit charges of an account.</summary>
    public class DepositChargeCollection : BusinessCollection<DepositCharge, IDepositCharge>, IDepositChargeCollection
    {
        /// <summary>
        /// Each entry is {alias, property path}. SelectSet swaps them into path-to-alias pairs, so
        /// the first string of each entry names the data set column callers read.
        /// </summary>
        private static readonly string[,] s_DetailColumns =
        {
            { "DEPOSITCHARGEKEY", "DepositCharge.DepositChargeKey" },
            { "LINEITEM", "DepositCharge.LineItemSetup.Code" },
            { "Description", "DepositCharge.LineItemSetup.Description" },
            { "CHARGEDBY", "DepositCharge.ChargedBy" },
            { "CHARGEDDTTM", "DepositCharge.ChargedDateTime" },
            { "AMOUNT", "DepositCharge.Amount" },
            { "FULLYPAIDSTAT", "DepositCharge.FullyPaidStat" }
        };

        /// <summary>
        /// The summary leaves out the line item description and who charged the deposit.
        /// </summary>
        private static readonly string[,] s_SummaryColumns =
        {
            { "DEPOSITCHARGEKEY", "DepositCharge.DepositChargeKey" },
            { "LINEITEM", "DepositCharge.LineItemSetup.Code" },
            { "CHARGEDDTTM", "DepositCharge.ChargedDateTime" },
            { "AMOUNT", "DepositCharge.Amount" },
            { "FULLYPAIDSTAT", "DepositCharge.FullyPaidStat" }
        };

        public int Account { get { return GetFilter<int>(); } set { SetFilter(value); } }

        /// <summary>Loads the account's deposit charges that are neither billed nor waived, latest first.</summary>
        public Result GetPendingDepositCharges(int accountKey)
        {
            // Both IsBilled and IsWaived are compared NotEquals true, and the account condition is
            // joined to them, with the latest charged first.
            return Load(null,
                BillingQuery.Where(
                    BillingQuery.Is("DepositCharge.Account", accountKey),
                    BillingQuery.Op("DepositCharge.IsBilled", ComparisonOperator.NotEquals, true),
                    BillingQuery.Op("DepositCharge.IsWaived", ComparisonOperator.NotEquals, true)),
                BillingQuery.OrderBy("DepositCharge.ChargedDateTime", OrderByDirection.Descending));
        }

        /// <summary>Fills a data set with every deposit charge of the account set in Account, with who charged it, in key order.</summary>
        public Result LoadDetailDepositCharges(ref DataSet charges)
        {
            charges = BillingQuery.SelectSet("DepositCharge", s_DetailColumns,
                BillingQuery.Where(BillingQuery.Is("DepositCharge.Account", Account)),
                BillingQuery.OrderBy("DepositCharge.DepositChargeKey", OrderByDirection.Ascending));
            // Returns success once the set is built and assigned to the ref parameter.
            return Result.Success;
        }

        /// <summary>Fills a data set with the deposit charges of the account set in Account, latest charged first.</summary>
        public Result LoadSummaryDepositCharges(ref DataSet charges)
        {
            // Orders by ChargedDateTime descending, and by key descending to order charges that
            // share the same time.
            charges = BillingQuery.SelectSet("DepositCharge", s_SummaryColumns,
                BillingQuery.Where(BillingQuery.Is("DepositCharge.Account", Account)),
                new DBOperativeCollection(new[] {
                    new IDOperativeByCommonID("Billing", "DepositCharge.ChargedDateTime", OrderByDirection.Descending),
                    new IDOperativeByCommonID("Billing", "DepositCharge.DepositChargeKey", OrderByDirection.Descending) }));
            return Result.Success;
        }
    }
}
