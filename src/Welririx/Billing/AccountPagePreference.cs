using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Security;

namespace Welririx.Billing
{
    /// <summary>A user's choice between the default and their own layout of the account page.</summary>
    public class AccountPagePreference : BusinessComponent, IAccountPagePreference
    {
        public bool IsDefaultGroupSetupUsed { get { return Get<bool>(); } set { Set(value); } }

        public bool IsDefaultQLinkSetupUsed { get { return Get<bool>(); } set { Set(value); } }

        /// <summary>Loads the signed-in user's preference; NoDataFound when the user has none.</summary>
        public Result LoadByCurrentUser()
        {
            return BillingQuery.LoadFirst(this, BillingQuery.Where(BillingQuery.Is("AccountPagePreference.UserName", SignedInUser.Current.Name)), null);
        }
    }
}
