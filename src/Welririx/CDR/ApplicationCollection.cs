/*
 * Loads an account's open or closed applications in one query and regroups them into a data set
 * with one table per kind. Each of the seven rows of s_Kinds names a kind and the column names of
 * its table, so every table has the same five-column layout under different names.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.CDR
{
    /// <summary>The applications of an account, handed out as a data set with one table per kind.</summary>
    public class ApplicationCollection : BusinessCollection<Application, IApplication>, IApplicationCollection
    {
        private const string Family = "CDR";

        /// <summary>Per kind: the kind, then the columns of its table for the key, the number,
        /// the applied date and the closed date.</summary>
        private static readonly string[][] s_Kinds =
        {
            new[] { "Building", "APBLDGKEY", "APNO", "APDTTM", "ISSDTTM" },
            new[] { "Planning", "APPLANKEY", "APNO", "APDTTM", "APRVDTTM" },
            new[] { "Project", "APPROJKEY", "APNO", "APDTTM", "APRVDTTM" },
            new[] { "CodeEnforcement", "APCASEKEY", "APNO", "CASEDTTM", "RESDTTM" },
            new[] { "BusinessLicense", "APLICKEY", "LICENSENO", "LICENSEDTTM", "ISSDTTM" },
            new[] { "TradeLicense", "APTRADEKEY", "LICENSENO", "LICENSEDTTM", "ISSDTTM" },
            new[] { "Use", "APUSEKEY", "APNO", "APDTTM", "ISSDTTM" }
        };

        public Result GetOpenApplicationsByAccount(int accountKey, ref DataSet records)
        {
            return GetApplicationsByAccount(accountKey, false, ref records);
        }

        public Result GetClosedApplicationsByAccount(int accountKey, ref DataSet records)
        {
            return GetApplicationsByAccount(accountKey, true, ref records);
        }

        private Result GetApplicationsByAccount(int accountKey, bool closed, ref DataSet records)
        {
            DBOperativeCollection where = new DBOperativeCollection
            {
                // Open compares the closed date as equal to null, closed as not equal; both also
                // match the account key.
                new IDOperativeByCommonID(Family, "Application.Account", ComparisonOperator.Equals, accountKey),
                new IDOperativeByCommonID(Family, "Application.ClosedDateTime", closed ? ComparisonOperator.NotEquals : ComparisonOperator.Equals, null)
            };
            DBOperativeCollection order = new DBOperativeCollection
            {
                new IDOperativeByCommonID(Family, "Application.AppliedDateTime", OrderByDirection.Descending)
            };
            Result result = Load(null, where, order);
            // The caller's data set is replaced, not filled, and all seven tables are built even
            // when the load finds nothing, so a NoDataFound result still comes with empty tables.
            records = new DataSet();
            foreach (string[] kind in s_Kinds)
            {
                // For the Planning kind this makes table CDRPlanning with columns APPLANKEY, APNO,
                // Code, APDTTM and APRVDTTM.
                DataTable table = records.Tables.Add("CDR" + kind[0]);
                table.Columns.Add(kind[1], typeof(int));
                table.Columns.Add(kind[2], typeof(string));
                table.Columns.Add("Code", typeof(string));
                table.Columns.Add(kind[3], typeof(DateTime));
                table.Columns.Add(kind[4], typeof(DateTime));
                // Each kind scans every loaded item, keeping the load's newest-first order; an
                // item whose Kind matches no entry lands in no table.
                foreach (IApplication application in this)
                    if (application.Kind == kind[0])
                        table.Rows.Add(application.PrimaryKey, application.Number, application.Code,
                            DateOrNull(application.AppliedDateTime), DateOrNull(application.ClosedDateTime));
            }
            return result;
        }

        private static object DateOrNull(DateTime value)
        {
            // The date default stands for a missing date, so an open application's closed column
            // holds DBNull rather than that default.
            return value == NullDefault.DateTimeDefault ? (object)DBNull.Value : value;
        }
    }
}
