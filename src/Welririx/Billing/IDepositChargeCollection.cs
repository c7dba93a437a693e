/*
 * Declares an account's deposit charges. Pending charges load by account key, and the loaded
 * charges can be written into a caller's DataSet in detail or summary form.
 */
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Deposit charges of an account.</summary>
    public interface IDepositChargeCollection : IComponentCollection, IEnumerable<IDepositCharge>
    {
        IDepositCharge this[int index] { get; }

        int Account { get; set; }

        Result GetPendingDepositCharges(int accountKey);

        Result LoadDetailDepositCharges(ref DataSet charges);

        Result LoadSummaryDepositCharges(ref DataSet charges);
    }
}
