/*
 * Declares a bankruptcy of an account: its number, type and status, its petition, finalized and
 * resolved dates, its initial amount and discharged debt, and an operation that creates a
 * bankruptcy account.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A bankruptcy of an account's holder, from its petition to its resolution.</summary>
    public interface IBankruptcy : IComponent
    {
        int BankruptcyKey { get; set; }

        IAccount Account { get; }

        string BankruptcyNumber { get; }

        IBankruptcyType BankruptcyType { get; }

        /// <summary>
        /// Apart from the key, the status and the initial amount are the only settable members.
        /// </summary>
        BankruptcyStatus BankruptcyStatus { get; set; }

        DateTime BankruptcyDateTime { get; }

        decimal BankruptcyInitialAmount { get; set; }

        DateTime FinalizedDateTime { get; }

        IBankruptcyResolution Resolution { get; }

        DateTime ResolvedDateTime { get; }

        decimal DischargedDebt { get; }

        string Comments { get; }

        Result CreateBankruptcyAccount();
    }
}
