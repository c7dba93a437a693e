/*
 * Reads and writes one user's preferences as rows of the UserPreference table, keyed by user name,
 * application, family and name, through Database.Query with named Npgsql parameters. The
 * one-argument Get and Set fill both application and family with the dashboard name. Set stores
 * the value as a string and upserts, so a second Set of the same key replaces the value instead of
 * adding a row.
 */
using System.Data;
using Npgsql;
using Welririx.Core.Data;

namespace Welririx.Core.Prefs
{
    /// <summary>A user's preferences, kept in the UserPreference table by application, family and name.</summary>
    public class Preferences
    {
        /// <summary>
        /// The application and family of every dashboard preference.
        /// </summary>
        private const string m_Dashboard = "MyWelririx";
        private readonly string m_UserName;

        public Preferences(string userName)
        {
            m_UserName = userName;
        }

        /// <summary>A preference of the user's dashboard, by its name alone.</summary>
        public object Get(string name)
        {
            return Get(m_Dashboard, m_Dashboard, name);
        }

        public void Set(object value, string name)
        {
            Set(value, m_Dashboard, m_Dashboard, name);
        }

        public object Get(string application, string family, string name)
        {
            DataTable table = Database.Query(
                "SELECT Value FROM UserPreference WHERE UserName = @user AND Application = @app AND Family = @family AND Name = @name",
                Parameters(application, family, name));
            // A missing row and a stored SQL null both come back as null.
            return table.Rows.Count == 0 || table.Rows[0][0] is System.DBNull ? null : table.Rows[0][0];
        }

        public void Set(object value, string application, string family, string name)
        {
            NpgsqlParameter[] parameters = Parameters(application, family, name);
            // Adds one slot to the four key parameters for the value; the ON CONFLICT upsert needs
            // a unique key on those four columns.
            System.Array.Resize(ref parameters, parameters.Length + 1);
            parameters[parameters.Length - 1] = new NpgsqlParameter("@value", (object)Converter.CastToString(value));
            Database.Query(
                "INSERT INTO UserPreference (UserName, Application, Family, Name, Value) VALUES (@user, @app, @family, @name, @value) " +
                "ON CONFLICT (UserName, Application, Family, Name) DO UPDATE SET Value = EXCLUDED.Value", parameters);
        }

        private NpgsqlParameter[] Parameters(string application, string family, string name)
        {
            return new[]
            {
                new NpgsqlParameter("@user", m_UserName), new NpgsqlParameter("@app", application),
                new NpgsqlParameter("@family", family), new NpgsqlParameter("@name", name)
            };
        }
    }
}
