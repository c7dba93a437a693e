using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Security;

namespace Welririx.Billing
{
    /// <summary>The quick links of the account page in their order: the default layout (rows of no user) or a user's own.</summary>
    public class AccountPageQLinkLayoutCollection : BusinessCollection<AccountPageQLinkLayout, IAccountPageQLinkLayout>, IAccountPageQLinkLayoutCollection
    {
        public Result LoadDefault()
        {
            return Load(null, BillingQuery.Where(BillingQuery.Is("AccountPageQLinkLayout.UserName", null)),
                BillingQuery.OrderBy("AccountPageQLinkLayout.DisplayOrder", Core.Data.OrderByDirection.Ascending));
        }

        public Result LoadByCurrentUser()
        {
            return Load(null, BillingQuery.Where(BillingQuery.Is("AccountPageQLinkLayout.UserName", SignedInUser.Current.Name)),
                BillingQuery.OrderBy("AccountPageQLinkLayout.DisplayOrder", Core.Data.OrderByDirection.Ascending));
        }
    }
}
