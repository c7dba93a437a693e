/*
 * Declares a read-only installment arrangement with its status, status history and past-due
 * amount.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>An arrangement to pay an account's balance in scheduled installments.</summary>
    public interface IPaymentArrangement : IComponent
    {
        int PaymentArrangementKey { get; set; }

        ArrangementStatus ArrangementStatus { get; }

        IArrangementStatusHistoryCollection ArrangementStatusHistories { get; }

        decimal PastDueAmount { get; }

        /// <summary>
        /// Reports how far behind the arrangement is through the ref argument daysBehind.
        /// </summary>
        Result GetDaysBehind(ref int daysBehind);

        /// <summary>
        /// Writes the next installment's amount and due date into both ref arguments.
        /// </summary>
        Result GetNextPaymentInformation(ref decimal amount, ref DateTime dueDate);
    }
}
