using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>A contact: a person or organisation known by its identity.</summary>
    public class Contact : BusinessComponent, IContact
    {
        public IContactIdentity Identity { get { return Ref<ContactIdentity>(); } set { SetRef(value); } }
    }
}
