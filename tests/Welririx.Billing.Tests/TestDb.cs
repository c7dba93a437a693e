/*
 * Reaches the site's PostgreSQL database with the connection string in web/web.config, which it
 * finds by walking up from the test assembly's folder. Exec opens a new connection for each call,
 * Clear empties the schema before each test, and Account seeds an account row. The assembly
 * attribute turns off parallel runs, because every test class shares this one database.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.Billing.Tests
{
    /// <summary>The site's database, reached with the connection string of web/web.config.</summary>
    public static class TestDb
    {
        public static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            string dir = Path.GetDirectoryName(typeof(TestDb).Assembly.Location);
            // Stops at the first ancestor that holds web/web.config. If there is none, dir ends as
            // null and ConnectionString then fails in Path.Combine.
            while (dir != null && !File.Exists(Path.Combine(dir, "web", "web.config")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public static string ConnectionString
        {
            get
            {
                // The file is read again on every access, and First throws unless some add element
                // is named Welririx.
                XElement config = XElement.Load(Path.Combine(Root, "web", "web.config"));
                return config.Descendants("add").First(e => (string)e.Attribute("name") == "Welririx").Attribute("connectionString").Value;
            }
        }

        /// <summary>Runs SQL with @p0, @p1, ... taking the arguments; returns the first value.</summary>
        public static object Exec(string sql, params object[] args)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    for (int i = 0; i < args.Length; i++)
                        command.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
                    // ExecuteScalar yields the first column of the first row, so an INSERT …
                    // RETURNING gives the new key.
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>Empties every table of the schema but those of the setup that the schema ships.</summary>
        public static void Clear()
        {
            // RESTART IDENTITY resets generated keys, and CASCADE lets a table be emptied even
            // while others refer to it.
            Exec("DO $$ DECLARE t text; BEGIN FOR t IN SELECT tablename FROM pg_tables WHERE schemaname = 'welririx' " +
                 "AND tablename NOT IN ('accountpagegrouplayout') LOOP " +
                 "EXECUTE 'TRUNCATE welririx.' || t || ' RESTART IDENTITY CASCADE'; END LOOP; END $$");
        }

        public static int Account(string number, string customer, string status = "A", string flags = "", string street = null,
            string billingStatus = null, DateTime? billingStatusDate = null)
        {
            object address = street == null ? null : Exec("INSERT INTO Address (Street) VALUES (@p0) RETURNING AddressKey", street);
            // Each flag letter sets its column to Y and every other flag gets N. For example,
            // flags "BL" mark only IsBankrupt and IsInLien. Without a street, the address is null
            // and is stored as DBNull.
            return (int)Exec("INSERT INTO Account (Number, Customer, Status, IsBankrupt, IsInDelinquency, IsInCollections, IsInLien, " +
                "Address, BillingStatus, BillingStatusDateTime) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9) RETURNING AccountKey",
                number, customer, status, flags.Contains("B") ? "Y" : "N", flags.Contains("D") ? "Y" : "N", flags.Contains("C") ? "Y" : "N",
                flags.Contains("L") ? "Y" : "N", address, billingStatus, billingStatusDate);
        }
    }
}
