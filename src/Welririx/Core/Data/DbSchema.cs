using System;
using System.Collections.Generic;
using System.Data;

namespace Welririx.Core.Data
{
    /// <summary>
    /// The tables of the welririx schema as PostgreSQL describes them: their columns and the
    /// foreign keys that join one component's table to another. Read once, on first use.
    /// </summary>
    internal static class DbSchema
    {
        private static Dictionary<string, Dictionary<string, string>> s_Columns;
        private static Dictionary<string, string> s_References;
        private static readonly object s_Lock = new object();

        private static void Load()
        {
            lock (s_Lock)
            {
                if (s_Columns != null)
                    return;
                var columns = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
                foreach (DataRow row in Database.Query("SELECT table_name, column_name, data_type FROM information_schema.columns WHERE table_schema = 'welririx'").Rows)
                {
                    string table = (string)row[0];
                    if (!columns.ContainsKey(table))
                        columns[table] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    columns[table][(string)row[1]] = (string)row[2];
                }
                var references = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (DataRow row in Database.Query(
                    "SELECT src.relname, a.attname, dst.relname FROM pg_constraint c " +
                    "JOIN pg_class src ON src.oid = c.conrelid JOIN pg_class dst ON dst.oid = c.confrelid " +
                    "JOIN pg_namespace n ON n.oid = src.relnamespace " +
                    "JOIN pg_attribute a ON a.attrelid = c.conrelid AND a.attnum = c.conkey[1] " +
                    "WHERE c.contype = 'f' AND n.nspname = 'welririx'").Rows)
                    references[row[0] + "." + row[1]] = (string)row[2];
                s_References = references;
                s_Columns = columns;
            }
        }

        public static bool HasTable(string table)
        {
            Load();
            return s_Columns.ContainsKey(table);
        }

        public static bool HasColumn(string table, string column)
        {
            Load();
            return s_Columns.ContainsKey(table) && s_Columns[table].ContainsKey(column);
        }

        public static IEnumerable<string> Columns(string table)
        {
            Load();
            return s_Columns[table].Keys;
        }

        /// <summary>The table that a column's foreign key points at, or null.</summary>
        public static string ReferencedTable(string table, string column)
        {
            Load();
            string target;
            return s_References.TryGetValue(table + "." + column, out target) ? target : null;
        }

        /// <summary>The key column of a component's table: its name followed by "Key".</summary>
        public static string KeyColumn(string table)
        {
            Load();
            foreach (string column in s_Columns[table].Keys)
                if (string.Equals(column, table + "key", StringComparison.OrdinalIgnoreCase))
                    return column;
            throw new InvalidOperationException("Table " + table + " has no key column");
        }

        /// <summary>The column of a child table that points at its owner's table, or null; the column
        /// named after the owner when there is one (AccountServicePosition.AccountService, not .Service).</summary>
        public static string ColumnReferencing(string child, string owner)
        {
            Load();
            if (string.Equals(ReferencedTable(child, owner), owner, StringComparison.OrdinalIgnoreCase))
                return owner;
            foreach (string column in s_Columns[child].Keys)
                if (string.Equals(ReferencedTable(child, column), owner, StringComparison.OrdinalIgnoreCase))
                    return column;
            return null;
        }
    }
}
