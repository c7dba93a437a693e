/*
 * Declares an account's refunds, loaded either as the pending ones or as resolved ones narrowed by
 * a day window or a row cap.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Refunds of an account.</summary>
    public interface IRefundCollection : IComponentCollection, IEnumerable<IRefund>
    {
        IRefund this[int index] { get; }

        Result GetPendingRefunds(int accountKey);

        Result GetResolvedRefunds(int accountKey, bool withinDays, int days, int maxRecords);
    }
}
