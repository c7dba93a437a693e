using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A surety bond that secures an account, with its policy, dates and what was collected on it.</summary>
    public interface ISuretyBond : IComponent
    {
        int SuretyBondKey { get; set; }

        IAccount Account { get; }

        IContact Contact { get; set; }

        string PolicyNumber { get; set; }

        decimal PolicyAmount { get; set; }

        decimal CollectedAmount { get; set; }

        DateTime CollectedOn { get; set; }

        DateTime EffectiveDate { get; set; }

        DateTime ExpiryDate { get; set; }

        Result Add();
    }
}
