using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Npgsql;

namespace Welririx.Core.Data
{
    /// <summary>
    /// Builds one SELECT over a component's table. Property paths ("Account.Address.Street")
    /// become columns of joined tables: a step through a column with a foreign key joins the
    /// table it points at, a step through a collection ("Account.AccountServices") joins the
    /// child table whose rows point at the owner. Every value goes in as a parameter.
    /// </summary>
    internal class SqlQuery
    {
        private readonly string m_Root;
        private readonly Dictionary<string, string> m_Aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> m_AliasTables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly StringBuilder m_Joins = new StringBuilder();
        private readonly List<NpgsqlParameter> m_Parameters = new List<NpgsqlParameter>();

        public SqlQuery(string rootTable)
        {
            if (!DbSchema.HasTable(rootTable))
                throw new ArgumentException("No table " + rootTable);
            m_Root = rootTable;
            m_Aliases[rootTable] = "t0";
            m_AliasTables["t0"] = rootTable;
        }

        public List<NpgsqlParameter> Parameters { get { return m_Parameters; } }

        /// <summary>A component's key in place of the component; other values as they are.</summary>
        public static object KeyOf(object value)
        {
            Welririx.Core.Business.IComponent component = value as Welririx.Core.Business.IComponent;
            return component != null ? (object)component.PrimaryKey : value;
        }

        public string Parameter(object value)
        {
            string name = "@p" + m_Parameters.Count;
            m_Parameters.Add(new NpgsqlParameter(name, value ?? DBNull.Value));
            return name;
        }

        /// <summary>The SQL column of a property path, joining what the path passes through.</summary>
        public string Column(string path)
        {
            string[] steps = path.Split('.');
            string prefix = steps[0];
            string alias = TableAlias(steps[0]);
            string table = m_AliasTables[alias];
            for (int i = 1; i < steps.Length; i++)
            {
                string step = steps[i];
                bool last = i == steps.Length - 1;
                if (DbSchema.HasColumn(table, step))
                {
                    string target = DbSchema.ReferencedTable(table, step);
                    if (last)
                        return alias + "." + step;
                    // A code held as text in its own column: "Account.BillingStatus.Code".
                    if (target == null && i == steps.Length - 2 && steps[i + 1] == "Code")
                        return alias + "." + step;
                    if (target == null)
                        throw new ArgumentException("Cannot follow " + path + " through " + step);
                    prefix += "." + step;
                    alias = Join(prefix, target, DbSchema.KeyColumn(target), alias + "." + step);
                    table = target;
                    continue;
                }
                string child = ChildTable(table, step);
                // The meter at a place (an address and a position there): "AccountServicePosition.WaterMeter".
                if (child == null && !last && DbSchema.HasTable(step)
                    && new[] { table, step }.All(t => DbSchema.HasColumn(t, "Address") && DbSchema.HasColumn(t, "Position")))
                {
                    prefix += "." + step;
                    alias = Join(prefix, step, "Address", alias + ".Address", alias + ".Position");
                    table = step;
                    continue;
                }
                if (child == null)
                {
                    // A component property at the end of a path stands for its key.
                    if (last && DbSchema.HasTable(step) && DbSchema.HasColumn(table, step + "Key"))
                        return alias + "." + step + "Key";
                    throw new ArgumentException("Unknown property " + step + " in " + path);
                }
                prefix += "." + step;
                alias = Join(prefix, child, DbSchema.ColumnReferencing(child, table), alias + "." + DbSchema.KeyColumn(table));
                table = child;
                if (last)
                    return alias + "." + DbSchema.KeyColumn(child);
            }
            return alias + "." + DbSchema.KeyColumn(table);
        }

        /// <summary>The alias of a path's first table: the root, or a table joined to it by a foreign key.</summary>
        private string TableAlias(string table)
        {
            string alias;
            if (m_Aliases.TryGetValue(table, out alias))
                return alias;
            string toRoot = DbSchema.ColumnReferencing(table, m_Root);
            if (toRoot != null)
                return Join(table, table, toRoot, "t0." + DbSchema.KeyColumn(m_Root));
            string fromRoot = DbSchema.ColumnReferencing(m_Root, table);
            if (fromRoot != null)
                return Join(table, table, DbSchema.KeyColumn(table), "t0." + fromRoot);
            throw new ArgumentException("Table " + table + " does not join " + m_Root);
        }

        private string Join(string prefix, string table, string column, string equalsTo, string positionEqualsTo = null)
        {
            string alias;
            if (m_Aliases.TryGetValue(prefix, out alias))
                return alias;
            alias = "t" + m_Aliases.Count;
            m_Aliases[prefix] = alias;
            m_AliasTables[alias] = table;
            m_Joins.Append(" LEFT JOIN " + table + " " + alias + " ON " + alias + "." + column + " = " + equalsTo
                + (positionEqualsTo != null ? " AND " + alias + ".Position = " + positionEqualsTo : ""));
            return alias;
        }

        /// <summary>The child table of a collection property: "AccountServices" of Account is
        /// AccountService (or Service) when that table points at Account.</summary>
        private static string ChildTable(string owner, string step)
        {
            string single = step.EndsWith("s", StringComparison.OrdinalIgnoreCase) ? step.Substring(0, step.Length - 1) : step;
            foreach (string name in new[] { single, owner + single, step })
                if (DbSchema.HasTable(name) && DbSchema.ColumnReferencing(name, owner) != null)
                    return name;
            return null;
        }

        /// <summary>Whether a column that Column gave ("t1.Account") holds a component's key: it has a foreign key.</summary>
        public bool IsComponentKey(string column)
        {
            string[] parts = column.Split('.');
            return DbSchema.ReferencedTable(m_AliasTables[parts[0]], parts[1]) != null;
        }

        /// <summary>SELECT [DISTINCT] columns FROM root [joins] [WHERE ...] [ORDER BY ...].</summary>
        public string Select(IEnumerable<KeyValuePair<string, string>> columns, DBOperativeCollection where, DBOperativeCollection order, bool distinct)
        {
            StringBuilder select = new StringBuilder();
            foreach (KeyValuePair<string, string> column in columns)
                select.Append((select.Length > 0 ? ", " : "") + Column(column.Key) + " AS \"" + column.Value + "\"");
            string whereSql = where != null ? where.ToWhereSql(this) : "";
            StringBuilder orderSql = new StringBuilder();
            if (order != null)
                foreach (IDOperative op in order)
                {
                    IDOperativeByCommonID byID = op as IDOperativeByCommonID;
                    orderSql.Append((orderSql.Length > 0 ? ", " : "") + (byID != null ? byID.ToOrderSql(this) : op.ToSql(this)));
                }
            return "SELECT " + (distinct ? "DISTINCT " : "") + select + " FROM " + m_Root + " t0" + m_Joins
                + (whereSql.Length > 0 ? " WHERE " + whereSql : "")
                + (orderSql.Length > 0 ? " ORDER BY " + orderSql : "");
        }

        /// <summary>SELECT the root table's columns, with the where and the order.</summary>
        public string SelectAll(DBOperativeCollection where, DBOperativeCollection order)
        {
            return Select(new KeyValuePair<string, string>[0], where, order, false).Replace("SELECT  FROM", "SELECT t0.* FROM");
        }

        public DataTable Run(string sql)
        {
            return Database.Query(sql, m_Parameters);
        }
    }
}
