using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>A list of contacts.</summary>
    public class ContactCollection : BusinessCollection<Contact, IContact>, IContactCollection
    {
    }
}
