using System;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A dispute of an account about a bill, a line item or a payment.</summary>
    public interface IDispute : IComponent
    {
        int DisputeKey { get; set; }

        IBill Bill { get; }

        ILineItem LineItem { get; }

        IPayment Payment { get; }

        IDisputeCode DisputeCode { get; }

        IEmployee AssignedTo { get; }

        DateTime AssignedDateTime { get; }

        IDisputeResolution Resolution { get; }

        DateTime ResolutionDateTime { get; }
    }
}
