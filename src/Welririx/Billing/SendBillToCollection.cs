using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Where an account's bills are sent.</summary>
    public class SendBillToCollection : BusinessCollection<SendBillTo, ISendBillTo>, ISendBillToCollection
    {
        private Result LoadForAccount(int accountKey, ComparisonOperator op)
        {
            return Load(null,
                new DBOperativeCollection
                {
                    new IDOperativeByCommonID("Billing", "SendBillTo.Account", ComparisonOperator.Equals, accountKey),
                    new IDOperativeByCommonID("Billing", "SendBillTo.EffectiveDate", op, ServerApplication.GetDateToday())
                },
                new DBOperativeCollection { new IDOperativeByCommonID("Billing", "SendBillTo.EffectiveDate", OrderByDirection.Ascending) });
        }

        /// <summary>Loads where the account's bills go today: the entry of the latest effective date up to today.</summary>
        public Result GetSendBillToForAccount(int accountKey)
        {
            Result result = LoadForAccount(accountKey, ComparisonOperator.LessThanOrEqual);
            foreach (ISendBillTo past in this.Take(Count - 1).ToList())
                Remove(past);
            return result;
        }

        /// <summary>Loads where the account's bills will go after today, by effective date.</summary>
        public Result GetFutureSendBillToForAccount(int accountKey)
        {
            return LoadForAccount(accountKey, ComparisonOperator.GreaterThan);
        }
    }
}
