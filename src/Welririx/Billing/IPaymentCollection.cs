/*
 * Declares an account's payments. LoadUnVoidedPayments takes no account key argument, while
 * GetUnpostedPayments takes the key as its argument.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Payments of an account.</summary>
    public interface IPaymentCollection : IComponentCollection, IEnumerable<IPayment>
    {
        IPayment this[int index] { get; }

        int Account { get; set; }

        Result LoadUnVoidedPayments();

        Result GetUnpostedPayments(int accountKey);
    }
}
