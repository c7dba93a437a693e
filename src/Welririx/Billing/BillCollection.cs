using System;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Bills of an account.</summary>
    public class BillCollection : BusinessCollection<Bill, IBill>, IBillCollection
    {
        public int Account { get { return GetFilter<int>(); } set { SetFilter(value); } }

        /// <summary>Loads the account's bills that have no paid date, oldest first.</summary>
        public Result LoadAllUnPaidBillByAccountKey(int accountKey)
        {
            return Load(null,
                BillingQuery.Where(BillingQuery.Is("Bill.Account", accountKey), BillingQuery.Is("Bill.PaidDateTime", null)),
                BillingQuery.OrderBy("Bill.BillDate", OrderByDirection.Ascending));
        }

        /// <summary>
        /// Adds a row per bill type of the loaded bills: the unpaid principal not yet delinquent
        /// (current) and past its delinquent date (delinquent), the unpaid penalty, their total,
        /// the unpaid amount of line items in a pending state, and the running total of all rows.
        /// </summary>
        public Result CalculateBillTypeBalance(ref DataTable billTypeBalances)
        {
            decimal grandBalance = 0;
            foreach (var group in this.Cast<Bill>().GroupBy(b => b.BillType.BillTypeKey))
            {
                decimal current = 0, delinquent = 0, penalty = 0, pending = 0;
                foreach (Bill bill in group)
                {
                    decimal principal = bill.CurrentUnpaidAmount(true);
                    if (bill.IsDelinquent)
                        delinquent += principal;
                    else
                        current += principal;
                    penalty += bill.CurrentUnpaidAmount(false) - principal;
                    pending += bill.PendingAmount;
                }
                decimal total = current + delinquent + penalty;
                grandBalance += total;
                billTypeBalances.Rows.Add(group.First().BillType.BillType, current, delinquent, penalty, total, pending, grandBalance, group.Key);
            }
            return Result.Success;
        }
    }
}
