using System;
using System.Data;
using Npgsql;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>
    /// A payment arrangement of an account. Its schedule is the table PaymentArrangementInstallment:
    /// per installment a due date, the amount due and the amount paid so far.
    /// </summary>
    public class PaymentArrangement : BusinessComponent, IPaymentArrangement
    {
        public int PaymentArrangementKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public ArrangementStatus ArrangementStatus { get { return EnumColumn.Parse<ArrangementStatus>(Get<string>()); } set { Set(value.ToString()); } }

        public IArrangementStatusHistoryCollection ArrangementStatusHistories { get { return Children<ArrangementStatusHistoryCollection>("PaymentArrangement"); } }

        /// <summary>What is unpaid of the installments due before today.</summary>
        public decimal PastDueAmount
        {
            get
            {
                DataTable table = Installments("SELECT COALESCE(SUM(Amount - PaidAmount), 0) FROM PaymentArrangementInstallment " +
                    "WHERE PaymentArrangement = @key AND PaidAmount < Amount AND DueDate < @today");
                return Convert.ToDecimal(table.Rows[0][0]);
            }
        }

        /// <summary>The days since the earliest installment that fell due before today and is not paid; 0 when none.</summary>
        public Result GetDaysBehind(ref int daysBehind)
        {
            DataTable table = Installments("SELECT MIN(DueDate) FROM PaymentArrangementInstallment " +
                "WHERE PaymentArrangement = @key AND PaidAmount < Amount AND DueDate < @today");
            daysBehind = table.Rows[0][0] is DBNull ? 0 : (ServerApplication.GetDateToday() - Convert.ToDateTime(table.Rows[0][0]).Date).Days;
            return Result.Success;
        }

        /// <summary>The unpaid amount and due date of the next installment due from today; no date when all are paid.</summary>
        public Result GetNextPaymentInformation(ref decimal amount, ref DateTime dueDate)
        {
            DataTable table = Installments("SELECT DueDate, Amount - PaidAmount FROM PaymentArrangementInstallment " +
                "WHERE PaymentArrangement = @key AND PaidAmount < Amount AND DueDate >= @today ORDER BY DueDate LIMIT 1");
            if (table.Rows.Count == 0)
                return new Result(this, Result.NoDataFound, ResultSeverity.Info, "No installment left to pay");
            dueDate = Convert.ToDateTime(table.Rows[0][0]);
            amount = Convert.ToDecimal(table.Rows[0][1]);
            return Result.Success;
        }

        private DataTable Installments(string sql)
        {
            return Database.Query(sql, new[] { new NpgsqlParameter("@key", PrimaryKey), new NpgsqlParameter("@today", ServerApplication.GetDateToday()) });
        }
    }
}
