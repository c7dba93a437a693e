/*
 * Declares an account's one-off charges. Pending charges load by account key, and the loaded
 * charges can be written into a caller's DataSet in detail form.
 */
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>One-off charges of an account.</summary>
    public interface IOneoffChargeCollection : IComponentCollection, IEnumerable<IOneoffCharge>
    {
        IOneoffCharge this[int index] { get; }

        int Account { get; set; }

        Result GetPendingOneoffCharges(int accountKey);

        Result LoadDetailOneoffCharges(ref DataSet charges);
    }
}
