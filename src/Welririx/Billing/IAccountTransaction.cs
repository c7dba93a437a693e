using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A transaction on an account: a charge, payment, penalty or adjustment posted to a line item.</summary>
    public interface IAccountTransaction : IComponent
    {
        IAccount Account { get; }

        long TransactionNumber { get; }

        DateTime TransactionDateTime { get; }

        string TransactionTypeInString { get; }

        decimal Amount { get; }

        ILineItem LineItem { get; }

        IPayment Payment { get; }

        IPenalty Penalty { get; }

        Result GetLineItemKeyForOneoffCharge(int oneoffChargeKey, ref long lineItemKey);
    }
}
