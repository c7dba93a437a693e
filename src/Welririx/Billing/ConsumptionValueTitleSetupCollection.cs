/*
 * Loads every consumption value title setup row.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>The consumption value title setups.</summary>
    public class ConsumptionValueTitleSetupCollection : BusinessCollection<ConsumptionValueTitleSetup, IConsumptionValueTitleSetup>, IConsumptionValueTitleSetupCollection
    {
        /// <summary>
        /// Loads all setups with no select and no where, ordered by key ascending, so the
        /// lowest-keyed setup comes first.
        /// </summary>
        public Result GetConsumptionValueTitleSetup()
        {
            return Load(null, null, new DBOperativeCollection
            {
                new IDOperativeByCommonID("Billing", "ConsumptionValueTitleSetup.ConsumptionValueTitleSetupKey", OrderByDirection.Ascending)
            });
        }
    }
}
