using System;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A contact of an account, with its identity; a responsible party from its effective date.</summary>
    public class AccountContact : BusinessComponent, IAccountContact
    {
        public IContact Contact { get { return Ref<Contact>(); } set { SetRef(value); } }

        public IContactIdentity Identity { get { return Ref<ContactIdentity>(); } set { SetRef(value); } }

        public DateTime EffectiveDate { get { return Get<DateTime>(); } set { Set(value); } }
    }
}
