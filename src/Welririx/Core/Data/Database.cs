using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Npgsql;

namespace Welririx.Core.Data
{
    /// <summary>
    /// Runs SQL against the PostgreSQL database named by the "Welririx" connection string. While
    /// a transaction is open on the current thread, every statement runs inside it.
    /// </summary>
    internal static class Database
    {
        [ThreadStatic] private static NpgsqlTransaction s_Transaction;
        [ThreadStatic] private static int s_Depth;

        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["Welririx"].ConnectionString; }
        }

        public static DataTable Query(string sql, IEnumerable<NpgsqlParameter> parameters = null)
        {
            NpgsqlConnection connection = s_Transaction != null ? s_Transaction.Connection : Open();
            try
            {
                using (NpgsqlCommand command = new NpgsqlCommand(sql, connection, s_Transaction))
                {
                    if (parameters != null)
                        foreach (NpgsqlParameter p in parameters)
                            command.Parameters.Add(p.Clone());
                    DataTable table = new DataTable();
                    using (NpgsqlDataReader reader = command.ExecuteReader())
                        table.Load(reader);
                    return table;
                }
            }
            finally
            {
                if (s_Transaction == null)
                    connection.Dispose();
            }
        }

        private static NpgsqlConnection Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>Opens a transaction, or joins the one already open.</summary>
        public static void BeginTransaction()
        {
            if (s_Depth++ == 0)
                s_Transaction = Open().BeginTransaction();
        }

        /// <summary>Ends a transaction: the outermost end commits or rolls back; a rollback
        /// anywhere rolls the whole transaction back.</summary>
        public static void EndTransaction(bool commit)
        {
            if (s_Transaction == null)
                return;
            if (!commit || --s_Depth == 0)
            {
                NpgsqlConnection connection = s_Transaction.Connection;
                if (commit) s_Transaction.Commit(); else s_Transaction.Rollback();
                s_Transaction = null;
                s_Depth = 0;
                connection.Dispose();
            }
        }
    }
}
