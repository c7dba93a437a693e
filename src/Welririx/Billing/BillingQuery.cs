using System;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Small query helpers shared by the billing components and collections.</summary>
    internal static class BillingQuery
    {
        public static IDOperativeByCommonID Is(string path, object value)
        {
            return new IDOperativeByCommonID("Billing", path, ComparisonOperator.Equals, value);
        }

        public static IDOperativeByCommonID Op(string path, ComparisonOperator op, object value)
        {
            return new IDOperativeByCommonID("Billing", path, op, value);
        }

        public static DBOperativeCollection Where(params IDOperative[] operatives)
        {
            return new DBOperativeCollection(operatives);
        }

        public static DBOperativeCollection OrderBy(string path, OrderByDirection direction)
        {
            return new DBOperativeCollection(new[] { new IDOperativeByCommonID("Billing", path, direction) });
        }

        /// <summary>A condition that keeps rows whose column is not the value, those without a value too
        /// (NotEquals alone leaves a NULL out, as SQL's &lt;&gt; does).</summary>
        public static IDOpNestCollection IsNot(string path, object value)
        {
            return AnyOf(Op(path, ComparisonOperator.NotEquals, value), Is(path, null));
        }

        /// <summary>A bracketed group of conditions of which any one holds.</summary>
        public static IDOpNestCollection AnyOf(params IDOperative[] operatives)
        {
            return new IDOpNestCollection(new DBOperativeCollection(operatives), Concatinator.Or, Concatinator.And);
        }

        /// <summary>A condition that keeps rows whose date column falls within the last days, when the option is on.</summary>
        public static void AddWithinDays(DBOperativeCollection where, string path, bool option, int days)
        {
            if (option)
                where.Add(Op(path, ComparisonOperator.GreaterThanOrEqual, ServerApplication.GetDateToday().AddDays(-days)));
        }

        /// <summary>Loads into the component the first row of its table that the where selects, in the order given.</summary>
        public static Result LoadFirst(BusinessComponent component, DBOperativeCollection where, DBOperativeCollection order)
        {
            SqlQuery query = new SqlQuery(component.TableName);
            DataTable table = query.Run(query.SelectAll(where, order));
            if (table.Rows.Count == 0)
                return new Result(component, Result.NoDataFound, ResultSeverity.Info, component.TableName + " not found");
            component.Fill(table.Rows[0]);
            return Result.Success;
        }

        /// <summary>A data set of one table: the given columns (alias, property path) of the rows that the where selects.</summary>
        public static DataSet SelectSet(string table, string[,] columns, DBOperativeCollection where, DBOperativeCollection order)
        {
            SqlQuery query = new SqlQuery(table);
            var select = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < columns.GetLength(0); i++)
                select.Add(new KeyValuePair<string, string>(columns[i, 1], columns[i, 0]));
            DataSet set = new DataSet();
            set.Tables.Add(query.Run(query.Select(select, where, order, false)));
            return set;
        }

        /// <summary>Drops the items past the first max ones; a max of 0 or less keeps them all.</summary>
        public static void Keep<TItem, TInterface>(BusinessCollection<TItem, TInterface> collection, int max)
            where TItem : BusinessComponent, TInterface, new()
        {
            while (max > 0 && collection.Count > max)
                collection.Remove(collection[collection.Count - 1]);
        }
    }
}
