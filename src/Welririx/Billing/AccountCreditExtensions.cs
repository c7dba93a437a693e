/*
 * Lets callers that use out arguments reach the account's ref-based credit queries, starting each
 * table at null before passing it on.
 */
using System.Data;
using Welririx.Core;

namespace Welririx.Billing
{
    /// <summary>The account's credit details for callers that take the table as an out argument.</summary>
    public static class AccountCreditExtensions
    {
        public static Result GetAccountUnappliedOverPaymentsDetails(this IAccount account, out DataTable overPayments)
        {
            // An out parameter must be assigned before it can be passed by ref, so it is set to
            // null before the call fills it.
            overPayments = null;
            return account.GetAccountUnappliedOverPaymentsDetails(ref overPayments);
        }

        public static Result GetAccountUnappliedCreditAdjustmentDetails(this IAccount account, out DataTable creditAdjustments)
        {
            creditAdjustments = null;
            return account.GetAccountUnappliedCreditAdjustmentDetails(ref creditAdjustments);
        }
    }
}
