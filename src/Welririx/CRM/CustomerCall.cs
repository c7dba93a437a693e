using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.CRM
{
    /// <summary>A call by a contact that a service request came from.</summary>
    public class CustomerCall : BusinessComponent, ICustomerCall
    {
        public bool IsPrimaryCaller { get { return Get<bool>(); } set { Set(value); } }

        public IContact Contact { get { return Ref<Contact>(); } set { SetRef(value); } }

        /// <summary>The service request that the call belongs to.</summary>
        public IServiceRequest ServiceRequest { get { return Ref<ServiceRequest>(); } set { SetRef(value); } }
    }
}
