using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>An identity that has been a responsible party of an account.</summary>
    public interface IResponsiblePartyLog : IComponent
    {
        IContactIdentity Identity { get; }
    }
}
