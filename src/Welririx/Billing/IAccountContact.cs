using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A contact of an account, with its identity; a responsible party from its effective date.</summary>
    public interface IAccountContact : IComponent
    {
        IContact Contact { get; }

        IContactIdentity Identity { get; }
    }
}
