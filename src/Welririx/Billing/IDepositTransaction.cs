/*
 * Declares a read-only deposit transaction of an account: its number, time, type text and amount,
 * plus the line item and payment it is tied to.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A transaction on an account's deposits, posted to a line item.</summary>
    public interface IDepositTransaction : IComponent
    {
        IAccount Account { get; }

        long DepositTransactionNumber { get; }

        DateTime TransactionDateTime { get; }

        string TransactionTypeInString { get; }

        decimal TransactionAmount { get; }

        ILineItem LineItem { get; }

        IPayment Payment { get; }

        /// <summary>
        /// Looks up the line item key for a deposit charge and writes it into lineItemKey.
        /// </summary>
        Result GetLineItemKeyForDepositCharge(int depositChargeKey, ref long lineItemKey);
    }
}
