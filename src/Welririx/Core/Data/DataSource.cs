namespace Welririx.Core.Data
{
    /// <summary>Runs counts over a schema's table with select and where operatives.</summary>
    public class DataSource
    {
        private CDBSchema m_Schema;

        public Result Init(CDBSchema schema, object provider)
        {
            m_Schema = schema;
            return Result.Success;
        }

        /// <summary>The number of distinct values of the first select operative among the rows the where selects.</summary>
        public Result SelectCount(DBOperativeCollection select, DBOperativeCollection where, ref int count)
        {
            SqlQuery query = new SqlQuery(m_Schema.TableName);
            string column = select[0].ToSql(query);
            string sql = query.Select(new System.Collections.Generic.KeyValuePair<string, string>[0], where, null, false);
            sql = "SELECT COUNT(DISTINCT " + column + ")" + sql.Substring(sql.IndexOf(" FROM "));
            count = System.Convert.ToInt32(query.Run(sql).Rows[0][0]);
            return Result.Success;
        }
    }
}
