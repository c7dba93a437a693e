using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Line items.</summary>
    public class LineItemCollection : BusinessCollection<LineItem, ILineItem>, ILineItemCollection
    {
        /// <summary>Loads the account's line items that are not settled (unpaid or overpaid), of one bill type unless it is NullDefault.</summary>
        public Result LoadUnpaidLineItems(int accountKey, int billTypeKey)
        {
            DBOperativeCollection where = BillingQuery.Where(
                BillingQuery.Is("LineItem.Account", accountKey),
                BillingQuery.Op("LineItem.UnpaidAmount", ComparisonOperator.NotEquals, 0m));
            if (billTypeKey != NullDefault.IntDefault)
                where.Add(BillingQuery.Is("LineItem.Bill.BillType", billTypeKey));
            return Load(null, where, BillingQuery.OrderBy("LineItem.LineItemKey", OrderByDirection.Ascending));
        }
    }
}
