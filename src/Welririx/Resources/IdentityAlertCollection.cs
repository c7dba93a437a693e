using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Resources
{
    /// <summary>Alerts raised on an identity.</summary>
    public class IdentityAlertCollection : BusinessCollection<IdentityAlert, IIdentityAlert>, IIdentityAlertCollection
    {
        public int Identity { get { return GetFilter<int>(); } set { SetFilter(value); } }

        /// <summary>Loads the alerts of the identity set in Identity; only those not resolved when unresolvedOnly.</summary>
        public Result Load(bool unresolvedOnly)
        {
            DBOperativeCollection where = new DBOperativeCollection();
            if (unresolvedOnly)
                where.Add(new IDOperativeByCommonID("Resources", "IdentityAlert.IsResolved", ComparisonOperator.Equals, false));
            return Load(null, where, new DBOperativeCollection { new IDOperativeByCommonID("Resources", "IdentityAlert.IdentityAlertKey", OrderByDirection.Ascending) });
        }
    }
}
