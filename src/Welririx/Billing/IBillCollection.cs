/*
 * Declares a list of bills for an account, read by index or by enumeration, that can load the
 * account's unpaid bills and report balances by bill type.
 */
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Bills, loaded for an account.</summary>
    public interface IBillCollection : IComponentCollection, IEnumerable<IBill>
    {
        IBill this[int index] { get; }

        int Account { get; set; }

        Result LoadAllUnPaidBillByAccountKey(int accountKey);

        /// <summary>
        /// The table is passed by ref, so the call can fill the caller's table or replace it.
        /// </summary>
        Result CalculateBillTypeBalance(ref DataTable billTypeBalances);
    }
}
