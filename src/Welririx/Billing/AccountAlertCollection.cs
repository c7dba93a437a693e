/*
 * Loads the alerts raised on one account whose alert definition has a given type, by passing
 * conditions and an ordering to the base collection's Load.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Alerts raised on accounts.</summary>
    public class AccountAlertCollection : BusinessCollection<AccountAlert, IAccountAlert>, IAccountAlertCollection
    {
        /// <summary>Loads the account's alerts whose definition is of the type.</summary>
        public Result LoadDefinitionTypeAccountAlertSummary(int accountKey, AlertDefinitionType type)
        {
            // The type is compared by its enum name, taken from ToString, and the rows come back
            // in ascending alert key order.
            return Load(null,
                new DBOperativeCollection
                {
                    new IDOperativeByCommonID("Billing", "AccountAlert.Account", ComparisonOperator.Equals, accountKey),
                    new IDOperativeByCommonID("Billing", "AccountAlert.AlertDefinition.Type", ComparisonOperator.Equals, type.ToString())
                },
                new DBOperativeCollection { new IDOperativeByCommonID("Billing", "AccountAlert.AccountAlertKey", OrderByDirection.Ascending) });
        }
    }
}
