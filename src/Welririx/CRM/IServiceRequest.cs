using Welririx.Property;
using System;
using Welririx.Billing;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CRM
{
    /// <summary>A request for service at an account or address.</summary>
    public interface IServiceRequest : IComponent
    {
        int ServiceRequestNumber { get; }

        IServiceRequestType RequestType { get; }

        IAccount Account { get; set; }

        IAddress Address { get; set; }

        DateTime ScheduledStartDateTime { get; }

        DateTime ResolvedDateTime { get; }

        /// <summary>Takes the values of another request, all but its number.</summary>
        Result CopyFrom(IServiceRequest source);

        /// <summary>Writes the request as a new one, and the call it came from.</summary>
        Result CreateServiceRequest(ICustomerCall call);

        Result BeginTransaction(string name);

        Result CommitTransaction(string name);

        Result RollBackTransaction(string name);
    }
}
