using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>An identity that has been a responsible party of an account.</summary>
    public class ResponsiblePartyLog : BusinessComponent, IResponsiblePartyLog
    {
        public IContactIdentity Identity { get { return Ref<ContactIdentity>(); } set { SetRef(value); } }
    }
}
