using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;

namespace Welririx.Core
{
    /// <summary>Runs SQL as it is given against a data provider.</summary>
    public static class DataServices
    {
        /// <summary>Runs the SQL on the provider's database; the rows come back in the first table of the DataSet.</summary>
        public static Result ExecSQL(Welririx.Core.Data.DataProvider provider, string sql, IEnumerable<NpgsqlParameter> parameters, out DataSet ds)
        {
            ds = new DataSet();
            try
            {
                using (NpgsqlConnection connection = new NpgsqlConnection(provider.ConnectionString))
                using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
                {
                    connection.Open();
                    if (parameters != null)
                        foreach (NpgsqlParameter p in parameters)
                            command.Parameters.Add(p);
                    using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(command))
                        adapter.Fill(ds);
                }
                return Result.Success;
            }
            catch (NpgsqlException e)
            {
                return new Result(typeof(DataServices), 0, ResultSeverity.Error, e.Message, e);
            }
        }
    }
}
