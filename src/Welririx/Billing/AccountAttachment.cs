using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A document attached to an account.</summary>
    public class AccountAttachment : BusinessComponent, IAccountAttachment
    {
    }
}
