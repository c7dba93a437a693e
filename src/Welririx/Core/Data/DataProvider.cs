namespace Welririx.Core.Data
{
    /// <summary>Where a user's data lives: the connection string and the database product behind it.</summary>
    public class DataProvider
    {
        public string ConnectionString
        {
            get { return Database.ConnectionString; }
        }

        /// <summary>This program reaches its data through Npgsql, so PostgreSQL.</summary>
        public PlatformVendor PlatformVendor
        {
            get { return PlatformVendor.PostgreSql; }
        }
    }
}
