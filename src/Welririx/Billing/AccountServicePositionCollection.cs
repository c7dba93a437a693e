using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The meter positions of an account service.</summary>
    public class AccountServicePositionCollection : BusinessCollection<AccountServicePosition, IAccountServicePosition>, IAccountServicePositionCollection
    {
    }
}
