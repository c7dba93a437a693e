namespace Welririx.Core.Data
{
    /// <summary>SQL text given as it is: a condition, an order or the list of an In.</summary>
    public class IDOpFreeForm : IDOperative
    {
        public string Sql { get; private set; }

        public IDOpFreeForm(string sql)
        {
            Sql = sql;
        }

        internal override string ToSql(SqlQuery query)
        {
            return Sql;
        }
    }
}
