/*
 * Declares an account's payment arrangements. GetPaymentArrangements loads them by account key,
 * and GetClosedArrangements loads only the closed ones, narrowed by a day window or a row cap.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Payment arrangements of an account.</summary>
    public interface IPaymentArrangementCollection : IComponentCollection, IEnumerable<IPaymentArrangement>
    {
        IPaymentArrangement this[int index] { get; }

        Result GetPaymentArrangements(int accountKey);

        Result GetClosedArrangements(int accountKey, bool withinDays, int days, int maxRecords);
    }
}
