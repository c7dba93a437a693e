/*
 * Holds a service request keyed by its number; CopyFrom fills a new request from another, and
 * CreateServiceRequest writes it and then its call.
 */
using Welririx.Property;
using System;
using Welririx.Billing;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CRM
{
    /// <summary>A request for service at an account or address.</summary>
    public class ServiceRequest : BusinessComponent, IServiceRequest
    {
        public int ServiceRequestNumber { get { return PrimaryKey; } }

        public IServiceRequestType RequestType { get { return Ref<ServiceRequestType>(); } private set { SetRef(value); } }

        public IAccount Account { get { return Ref<Account>(); } set { SetRef(value); } }

        public IAddress Address { get { return Ref<Address>(); } set { SetRef(value); } }

        public DateTime ScheduledStartDateTime { get { return Get<DateTime>(); } private set { Set(value); } }

        public DateTime ResolvedDateTime { get { return Get<DateTime>(); } private set { Set(value); } }

        public Result CopyFrom(IServiceRequest source)
        {
            // SetRef keeps the source's own type, account and address objects, so both requests
            // share them; the key is not copied.
            RequestType = source.RequestType;
            Account = source.Account;
            Address = source.Address;
            ScheduledStartDateTime = source.ScheduledStartDateTime;
            ResolvedDateTime = source.ResolvedDateTime;
            return Result.Success;
        }

        public Result CreateServiceRequest(ICustomerCall call)
        {
            Result result = Update();
            if (result.IsSuccess)
            {
                ((CustomerCall)call).ServiceRequest = this;
                result += call.Update();
            }
            return result;
        }
    }
}
