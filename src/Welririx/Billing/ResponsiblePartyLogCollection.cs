using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>The identities that have been responsible parties of an account.</summary>
    public class ResponsiblePartyLogCollection : BusinessCollection<ResponsiblePartyLog, IResponsiblePartyLog>, IResponsiblePartyLogCollection
    {
        /// <summary>Loads the account's log, oldest entry first.</summary>
        public Result GetResponsiblePartiesLogForAccount(int accountKey)
        {
            return Load(null,
                new DBOperativeCollection { new IDOperativeByCommonID("Billing", "ResponsiblePartyLog.Account", ComparisonOperator.Equals, accountKey) },
                new DBOperativeCollection { new IDOperativeByCommonID("Billing", "ResponsiblePartyLog.EffectiveDate", OrderByDirection.Ascending) });
        }
    }
}
