using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Security;

namespace Welririx.Billing
{
    /// <summary>The groups of the account page in their order: the default layout (rows of no user) or a user's own.</summary>
    public class AccountPageGroupLayoutCollection : BusinessCollection<AccountPageGroupLayout, IAccountPageGroupLayout>, IAccountPageGroupLayoutCollection
    {
        public Result LoadDefault()
        {
            return Load(null, BillingQuery.Where(BillingQuery.Is("AccountPageGroupLayout.UserName", null)),
                BillingQuery.OrderBy("AccountPageGroupLayout.DisplayOrder", Core.Data.OrderByDirection.Ascending));
        }

        public Result LoadByCurrentUser()
        {
            return Load(null, BillingQuery.Where(BillingQuery.Is("AccountPageGroupLayout.UserName", SignedInUser.Current.Name)),
                BillingQuery.OrderBy("AccountPageGroupLayout.DisplayOrder", Core.Data.OrderByDirection.Ascending));
        }
    }
}
