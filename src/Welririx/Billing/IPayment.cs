using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A payment received for an account.</summary>
    public interface IPayment : IComponent
    {
        int PaymentKey { get; set; }

        IAccount Account { get; }

        decimal Amount { get; }

        DateTime ReceivedDateTime { get; }

        bool IsPosted { get; }

        /// <summary>The PaymentStatus name, or empty.</summary>
        string Status { get; }

        Result LoadLastPayment();
    }
}
