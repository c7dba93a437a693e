using System;
using System.Collections;

namespace Welririx.Core.Data
{
    /// <summary>
    /// An operative on a property path such as "Account.Status" or "Account.Address.Street":
    /// a where condition (with an operator and a value), a selected column, or an order.
    /// The family names the product that owns the component; all live in one database.
    /// </summary>
    public class IDOperativeByCommonID : IDOperative
    {
        public string Family { get; private set; }
        public string CommonID { get; private set; }
        public ComparisonOperator Operator { get; private set; }
        public object Value { get; private set; }
        public OrderByDirection Direction { get; private set; }

        /// <summary>Whether the operative is an order (made with a direction).</summary>
        internal bool IsOrder { get; private set; }
        private readonly bool m_IsCondition;

        public IDOperativeByCommonID(string family, string commonID)
        {
            Family = family;
            CommonID = commonID;
        }

        public IDOperativeByCommonID(string family, string commonID, OrderByDirection direction)
            : this(family, commonID)
        {
            Direction = direction;
            IsOrder = true;
        }

        public IDOperativeByCommonID(string family, string commonID, ComparisonOperator op, object value)
            : this(family, commonID)
        {
            Operator = op;
            Value = value;
            m_IsCondition = true;
        }

        internal override string ToSql(SqlQuery query)
        {
            string column = query.Column(CommonID);
            if (!m_IsCondition)
                return column;
            object value = SqlQuery.KeyOf(Value);
            // Equal to a component key of 1 or less is equal to no record, which the column holds as NULL.
            if ((Operator == ComparisonOperator.Equals || Operator == ComparisonOperator.NotEquals)
                && (value is int || value is long) && Convert.ToInt64(value) <= 1 && query.IsComponentKey(column))
                value = null;
            switch (Operator)
            {
                case ComparisonOperator.Equals:
                    return value == null ? column + " IS NULL" : column + " = " + query.Parameter(value);
                case ComparisonOperator.NotEquals:
                    // As SQL's <>: a NULL column is left out.
                    return value == null ? column + " IS NOT NULL" : column + " <> " + query.Parameter(value);
                case ComparisonOperator.Like:
                    return "CAST(" + column + " AS text) LIKE " + query.Parameter(Converter.CastToString(value));
                case ComparisonOperator.FullLike:
                    return "CAST(" + column + " AS text) ILIKE " + query.Parameter("%" + Converter.CastToString(value) + "%");
                case ComparisonOperator.Contains:
                    return "CAST(" + column + " AS text) ILIKE " + query.Parameter("%" + Converter.CastToString(value) + "%");
                case ComparisonOperator.StartsWith:
                    return "CAST(" + column + " AS text) ILIKE " + query.Parameter(Converter.CastToString(value) + "%");
                case ComparisonOperator.GreaterThan:
                    return column + " > " + query.Parameter(value);
                case ComparisonOperator.GreaterThanOrEqual:
                    return column + " >= " + query.Parameter(value);
                case ComparisonOperator.LessThan:
                    return column + " < " + query.Parameter(value);
                case ComparisonOperator.LessThanOrEqual:
                    return column + " <= " + query.Parameter(value);
                case ComparisonOperator.In:
                    if (value is IDOpFreeForm)
                        return column + " IN (" + ((IDOpFreeForm)value).Sql + ")";
                    ArrayList list = new ArrayList();
                    foreach (object item in (IEnumerable)value)
                        list.Add(SqlQuery.KeyOf(item));
                    return column + " = ANY(" + query.Parameter(list.ToArray(list.Count > 0 ? list[0].GetType() : typeof(int))) + ")";
            }
            throw new NotSupportedException(Operator.ToString());
        }

        /// <summary>The order by term of this operative.</summary>
        internal string ToOrderSql(SqlQuery query)
        {
            return query.Column(CommonID) + (Direction == OrderByDirection.Descending ? " DESC" : " ASC");
        }
    }
}
