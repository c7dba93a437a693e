namespace Welririx.Core.Data
{
    /// <summary>The table that a common ID ("Account") names, as a query starts from it.</summary>
    public class CDBSchema
    {
        public string TableName { get; internal set; }
    }
}
