/*
 * Looks up a request type row by its code and fills the component from it.
 */
using System.Data;
using Npgsql;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.CRM
{
    /// <summary>A kind of service request, found by its code.</summary>
    public class ServiceRequestType : BusinessComponent, IServiceRequestType
    {
        public string RequestType { get { return Get<string>(); } set { Set(value); } }

        public string RequestDescription { get { return Get<string>(); } }

        public Result LoadByID()
        {
            string code = RequestType;
            DataTable table = Database.Query("SELECT * FROM ServiceRequestType WHERE RequestType = @code",
                new[] { new NpgsqlParameter("@code", code) });
            if (table.Rows.Count == 0)
                return new Result(this, Result.NoDataFound, ResultSeverity.Info, "Request type " + code + " not found");
            // Fill replaces every value with the first matching row's and clears the dirty flag;
            // with no match the component keeps its code and a NoDataFound result comes back.
            Fill(table.Rows[0]);
            return Result.Success;
        }
    }
}
