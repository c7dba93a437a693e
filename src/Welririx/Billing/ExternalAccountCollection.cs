using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The external accounts of an account.</summary>
    public class ExternalAccountCollection : BusinessCollection<ExternalAccount, IExternalAccount>, IExternalAccountCollection
    {
    }
}
