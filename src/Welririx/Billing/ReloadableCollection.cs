using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>
    /// A collection whose Load() loads again the rows its last load selected, in the order that
    /// SetOrderBy gives: an account's child collection can be sorted and reloaded by the caller.
    /// </summary>
    public abstract class ReloadableCollection<TItem, TInterface> : BusinessCollection<TItem, TInterface>
        where TItem : BusinessComponent, TInterface, new()
    {
        private DBOperativeCollection m_Where;
        private DBOperativeCollection m_Order;

        /// <summary>Sets the order of the next loads: column names of the item's table, each followed by its direction.</summary>
        public Result SetOrderBy(string column1, OrderByDirection direction1, string column2, OrderByDirection direction2)
        {
            m_Order = new DBOperativeCollection
            {
                new IDOperativeByCommonID("Billing", TableName + "." + column1, direction1),
                new IDOperativeByCommonID("Billing", TableName + "." + column2, direction2)
            };
            return Result.Success;
        }

        public override Result Load(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection order)
        {
            if (where != null)
                m_Where = where;
            return base.Load(select, m_Where, order ?? m_Order);
        }
    }
}
