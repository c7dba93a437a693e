namespace Welririx.Core.Data
{
    /// <summary>The database product behind a data provider.</summary>
    public enum PlatformVendor
    {
        PostgreSql,
        SqlServer,
        Oracle
    }
}
