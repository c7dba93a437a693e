using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>The identity of a contact: its name and credit rating.</summary>
    public interface IContactIdentity : IComponent
    {
        int IdentityKey { get; set; }

        string FirstName { get; set; }

        string MiddleName { get; set; }

        string LastName { get; set; }

        string FullName { get; }

        Result GetIdentityCreditRatingInformation(int identityKey, ref IdentityCreditScoreInformation information);
    }
}
