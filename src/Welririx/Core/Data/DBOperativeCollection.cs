using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;

namespace Welririx.Core.Data
{
    /// <summary>A list of operatives: the where conditions, selects or orders of a query.</summary>
    public class DBOperativeCollection : List<IDOperative>
    {
        public DBOperativeCollection() { }

        public DBOperativeCollection(IEnumerable<IDOperative> items) : base(items) { }

        /// <summary>
        /// Adds the condition of a comparison of a component's property with a value, such as
        /// s => s.Account.AccountKey == key ("AccountService.Account" equal to key).
        /// </summary>
        public void Add<T>(Expression<Func<T, bool>> condition)
        {
            BinaryExpression compare = (BinaryExpression)condition.Body;
            List<string> path = new List<string>();
            Expression member = compare.Left;
            while (member is MemberExpression)
            {
                path.Insert(0, ((MemberExpression)member).Member.Name);
                member = ((MemberExpression)member).Expression;
            }
            if (path.Count > 1 && path[path.Count - 1].EndsWith("Key"))
                path.RemoveAt(path.Count - 1);
            string table = typeof(T).IsInterface && typeof(T).Name.StartsWith("I") ? typeof(T).Name.Substring(1) : typeof(T).Name;
            object value = Expression.Lambda(compare.Right).Compile().DynamicInvoke();
            ComparisonOperator op = compare.NodeType == ExpressionType.NotEqual ? ComparisonOperator.NotEquals : ComparisonOperator.Equals;
            Add(new IDOperativeByCommonID(null, table + "." + string.Join(".", path), op, value));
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
