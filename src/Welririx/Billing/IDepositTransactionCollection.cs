using System;
using System.Collections.Generic;
using Welririx.Core.Business;
using Welririx.Core.Data.Paging;

namespace Welririx.Billing
{
    /// <summary>Deposit transactions of an account.</summary>
    public interface IDepositTransactionCollection : IComponentCollection, IEnumerable<IDepositTransaction>
    {
        IDepositTransaction this[int index] { get; }

        int Account { get; set; }

        int MaxRecords { get; set; }

        event EventHandler<PagerEventArgs> AfterPage;

        void EnableAutoPage();
    }
}
