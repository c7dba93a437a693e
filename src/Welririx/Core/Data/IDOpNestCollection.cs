namespace Welririx.Core.Data
{
    /// <summary>A bracketed group of conditions: its plain items are joined by the inner
    /// concatinator, a nested group by its own outer one; the group joins the operative before it
    /// by its outer concatinator.</summary>
    public class IDOpNestCollection : IDOperative
    {
        private readonly DBOperativeCollection m_Items;
        private readonly Concatinator m_Inner;

        public IDOpNestCollection(DBOperativeCollection items) : this(items, Concatinator.And, Concatinator.And) { }

        public IDOpNestCollection(DBOperativeCollection items, Concatinator inner, Concatinator outer)
        {
            m_Items = items;
            m_Inner = inner;
            Concatinator = outer;
        }

        internal override string ToSql(SqlQuery query)
        {
            if (m_Inner != Concatinator.None)
                foreach (IDOperative item in m_Items)
                    if (!(item is IDOpNestCollection))
                        item.Concatinator = m_Inner;
            string sql = m_Items.ToWhereSql(query);
            return sql.Length == 0 ? sql : "(" + sql + ")";
        }
    }
}
