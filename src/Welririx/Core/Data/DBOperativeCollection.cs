using System.Collections.Generic;
using System.Text;

namespace Welririx.Core.Data
{
    /// <summary>A list of operatives: the where conditions, selects or orders of a query.</summary>
    public class DBOperativeCollection : List<IDOperative>
    {
        public DBOperativeCollection() { }

        public DBOperativeCollection(IEnumerable<IDOperative> items) : base(items) { }

        /// <summary>Adds the condition of an expression over a component interface.</summary>
        public void Add<T>(System.Linq.Expressions.Expression<System.Func<T, bool>> condition)
        {
            AddRange(ExpressionOperatives.Where(condition));
        }

        /// <summary>The conditions joined by their concatinators from left to right, ((a OR b) AND c);
        /// empty when there are none.</summary>
        internal string ToWhereSql(SqlQuery query)
        {
            StringBuilder sql = new StringBuilder();
            foreach (IDOperative op in this)
            {
                string part = op.ToSql(query);
                if (part.Length == 0)
                    continue;
                if (sql.Length > 0)
                {
                    sql.Insert(0, "(");
                    sql.Append(op.Concatinator == Concatinator.Or ? " OR " : " AND ").Append(part).Append(")");
                }
                else
                    sql.Append(part);
            }
            return sql.ToString();
        }
    }
}
