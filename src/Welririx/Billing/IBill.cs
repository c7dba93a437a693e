/*
 * Declares a bill of an account: its type, run and previous bill, its dates, and its paid,
 * delinquent, estimated and reversed state. Its principal and penalty amounts are each split into
 * billed, adjustment and payment parts. It also declares an unpaid-amount calculation, loads of
 * the current bill or a key by bill number, and a check of pending line-item states.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A bill of an account: its dates, its amounts and what is still unpaid.</summary>
    public interface IBill : IComponent
    {
        int BillKey { get; set; }

        string BillNumber { get; set; }

        IAccount Account { get; }

        IBillType BillType { get; }

        IBillRun BillRun { get; }

        ICorrespondence CorrespondenceKey { get; }

        IBill PreviousBill { get; }

        DateTime BillDate { get; }

        DateTime DueDate { get; }

        DateTime DelinquentDate { get; }

        bool IsDelinquent { get; }

        DateTime PaidDateTime { get; }

        bool IsPaid { get; }

        bool IsEstimated { get; }

        bool IsReversed { get; }

        string BillNote { get; }

        decimal BillAmount { get; }

        decimal Principal { get; }

        decimal PRAdjustment { get; }

        decimal PRPayment { get; }

        decimal Penalty { get; }

        decimal PEAdjustment { get; }

        decimal PEPayment { get; }

        decimal PrincipalLineItemsAmount { get; }

        /// <summary>
        /// A method taking principalOnly, unlike the read-only amounts above.
        /// </summary>
        decimal CurrentUnpaidAmount(bool principalOnly);

        Result LoadCurrentBill();

        Result GetBillKeyForBillNumber();

        /// <summary>
        /// Three counts come back through ref ints alongside the Result.
        /// </summary>
        Result CheckPendingStatesForBill(LineItemPendingStatus status, ref int numOthers, ref int numErrors, ref int numWarnings);
    }
}
