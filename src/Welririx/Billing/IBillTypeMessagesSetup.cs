using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A message to print on an account's next bills.</summary>
    public interface IBillTypeMessagesSetup : IComponent
    {
        int BillTypeMessagesSetupKey { get; set; }

        IAccount Account { get; }

        IMessages Message { get; set; }

        DateTime AddedDateTime { get; }

        Result Add();
    }
}
