/*
 * Checks a common ID against the tables that DbSchema read and, if one matches, returns a schema
 * naming that table. The family and provider play no part.
 */
namespace Welririx.Core.Data
{
    /// <summary>Finds the schema (the table) of a common ID.</summary>
    public class SchemaLoader
    {
        public SchemaLoader(object provider) { }

        public Result GenerateSchemaByCommonID(string family, string commonID, ref CDBSchema schema)
        {
            if (!DbSchema.HasTable(commonID))
                return new Result(this, 0, ResultSeverity.Error, "No table " + commonID);
            schema = new CDBSchema { TableName = commonID };
            return Result.Success;
        }
    }
}
