/*
 * Where<T> walks a condition's body recursively. Each && or || becomes a nested group of its two
 * sides, and each comparison becomes an operative on the left side's property path, with the right
 * side evaluated at once. Order<T> makes one order operative per expression, descending when the
 * body is a call to Desc. Every operative is built with a null family.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Welririx.Core.Data
{
    /// <summary>
    /// Turns a condition or an order written as an expression over a component interface into
    /// operatives: x =&gt; x.Account.AccountKey == key becomes "Table.Account.AccountKey" Equals key,
    /// where Table is the component's class (the interface's name without its I).
    /// </summary>
    internal static class ExpressionOperatives
    {
        /// <summary>
        /// Only an interface loses its leading I, so IAccount gives Account while a class named
        /// Item stays Item.
        /// </summary>
        public static string TableOf(Type type)
        {
            return type.IsInterface && type.Name.StartsWith("I") ? type.Name.Substring(1) : type.Name;
        }

        public static DBOperativeCollection Where<T>(Expression<Func<T, bool>> condition)
        {
            DBOperativeCollection ops = new DBOperativeCollection();
            ops.Add(Condition(condition.Body, TableOf(typeof(T))));
            return ops;
        }

        private static IDOperative Condition(Expression body, string table)
        {
            BinaryExpression binary = body as BinaryExpression;
            if (binary == null)
                throw new NotSupportedException(body.ToString());
            if (binary.NodeType == ExpressionType.AndAlso || binary.NodeType == ExpressionType.OrElse)
            {
                DBOperativeCollection pair = new DBOperativeCollection { Condition(binary.Left, table), Condition(binary.Right, table) };
                Concatinator join = binary.NodeType == ExpressionType.AndAlso ? Concatinator.And : Concatinator.Or;
                // The pair's items are joined by the inner And or Or, and the group joins whatever
                // comes before it with And.
                return new IDOpNestCollection(pair, join, Concatinator.And);
            }
            ComparisonOperator op;
            switch (binary.NodeType)
            {
                case ExpressionType.Equal: op = ComparisonOperator.Equals; break;
                case ExpressionType.NotEqual: op = ComparisonOperator.NotEquals; break;
                case ExpressionType.GreaterThan: op = ComparisonOperator.GreaterThan; break;
                case ExpressionType.GreaterThanOrEqual: op = ComparisonOperator.GreaterThanOrEqual; break;
                case ExpressionType.LessThan: op = ComparisonOperator.LessThan; break;
                case ExpressionType.LessThanOrEqual: op = ComparisonOperator.LessThanOrEqual; break;
                // Any other node, such as a method call or a bare boolean member, throws.
                default: throw new NotSupportedException(body.ToString());
            }
            // The property must be on the left and the value on the right, because the right side
            // is compiled with no parameter and so cannot refer to x.
            string path = Path(binary.Left, table);
            object value = Lambda(binary.Right);
            return new IDOperativeByCommonID(null, path, op, value);
        }

        public static DBOperativeCollection Order<T>(Expression<Func<T, object>>[] properties)
        {
            DBOperativeCollection order = new DBOperativeCollection();
            foreach (Expression<Func<T, object>> property in properties)
            {
                Expression body = Unconvert(property.Body);
                MethodCallExpression call = body as MethodCallExpression;
                // For x.Date.Desc(), the extension call's first argument is x.Date, so the path is
                // taken from that argument.
                bool descending = call != null && call.Method.Name == "Desc";
                order.Add(new IDOperativeByCommonID(null, Path(descending ? call.Arguments[0] : body, TableOf(typeof(T))),
                    descending ? OrderByDirection.Descending : OrderByDirection.Ascending));
            }
            return order;
        }

        private static Expression Unconvert(Expression expression)
        {
            // Boxing a value-type property to object wraps it in Convert, and so do nested casts;
            // all of them are peeled off.
            while (expression.NodeType == ExpressionType.Convert)
                expression = ((UnaryExpression)expression).Operand;
            return expression;
        }

        /// <summary>"Table.A.B" of x.A.B.</summary>
        private static string Path(Expression expression, string table)
        {
            List<string> steps = new List<string>();
            // The walk goes from the outermost member inward and inserts each name at the front.
            // For IAccountService, x.Account.AccountKey gives "AccountService.Account.AccountKey".
            // It stops at x, which is not a member.
            for (Expression e = Unconvert(expression); e is MemberExpression; e = Unconvert(((MemberExpression)e).Expression))
                steps.Insert(0, ((MemberExpression)e).Member.Name);
            steps.Insert(0, table);
            return string.Join(".", steps);
        }

        private static object Lambda(Expression expression)
        {
            // Captured locals such as key are read once, when Where is called, and the value is
            // stored in the operative.
            return Expression.Lambda(expression).Compile().DynamicInvoke();
        }
    }
}
