using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Npgsql;

namespace Welririx.Core.Data
{
    /// <summary>Runs SQL against the PostgreSQL database named by the "Welririx" connection string.</summary>
    internal static class Database
    {
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["Welririx"].ConnectionString; }
        }

        public static NpgsqlConnection Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        public static DataTable Query(string sql, IEnumerable<NpgsqlParameter> parameters = null)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                if (parameters != null)
                    foreach (NpgsqlParameter p in parameters)
                        command.Parameters.Add(p);
                DataTable table = new DataTable();
                using (NpgsqlDataReader reader = command.ExecuteReader())
                    table.Load(reader);
                return table;
            }
        }
    }
}
