/*
 * Finds an account's credits, which are overpaid bills and unbilled negative adjustments, lists
 * them in one table shape, and spends them. Move spends them on another account's bill, and
 * Reconcile spends them on the account's own due bills. Bills and adjustments are loaded fresh
 * through Bills and CreditAdjustments on each call. A credit is used up by raising a bill's
 * PRAdjustment or an adjustment's Amount, and the receiving bill's PRAdjustment is lowered by the
 * same amount. Each change is written with Update, and every Result is added into the one
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>
    /// The credits of an account and their moves. A credit is a bill paid beyond what it charged
    /// (an overpayment: its unpaid amount is below zero) or an adjustment of a negative amount not
    /// yet billed. Moving an amount off a credit adjusts its bill (or adjustment) up and the
    /// receiving bill down by the same amount.
    /// </summary>
    internal class AccountCredits
    {
        /// <summary>
        /// Marks table rows that come from overpaid bills, and Move uses it to tell them from
        /// adjustment rows, whose credit type is the adjustment type code.
        /// </summary>
        public const string Overpayment = "Overpayment";
        public const string TransferAdjustmentType = "TRANSFER";
        public const string ReallocateAdjustmentType = "REALLOCATE";

        private readonly int m_AccountKey;

        public AccountCredits(int accountKey)
        {
            m_AccountKey = accountKey;
        }

        /// <summary>
        /// Takes the account key as an argument, not the field, so that Move can load the receiving
        /// account's bills. Passing NullDefault.IntDefault leaves out the bill type condition.
        /// Bills come ordered by due date, then by key to break ties.
        /// </summary>
        public List<Bill> Bills(int accountKey, int billTypeKey)
        {
            DBOperativeCollection where = BillingQuery.Where(BillingQuery.Is("Bill.Account", accountKey));
            if (billTypeKey != NullDefault.IntDefault)
                where.Add(BillingQuery.Is("Bill.BillType", billTypeKey));
            BillCollection bills = new BillCollection();
            bills.Load(null, where, new DBOperativeCollection
            {
                new IDOperativeByCommonID("Billing", "Bill.DueDate", OrderByDirection.Ascending),
                new IDOperativeByCommonID("Billing", "Bill.BillKey", OrderByDirection.Ascending)
            });
            return bills.Cast<Bill>().ToList();
        }

        public List<Adjustment> CreditAdjustments()
        {
            AdjustmentCollection adjustments = new AdjustmentCollection();
            // Only adjustments of this account that are not yet billed and are below zero count as
            // credits, oldest added first. This is the order in which Reconcile spends them.
            adjustments.Load(null,
                BillingQuery.Where(
                    BillingQuery.Is("Adjustment.Account", m_AccountKey),
                    BillingQuery.Is("Adjustment.IsBilled", false),
                    BillingQuery.Op("Adjustment.Amount", ComparisonOperator.LessThan, 0m)),
                BillingQuery.OrderBy("Adjustment.AddedDateTime", OrderByDirection.Ascending));
            return adjustments.Cast<Adjustment>().ToList();
        }

        private static DataTable CreditTable()
        {
            // Gives one shape to both listings. ParentTransNo holds the bill key or the adjustment
            // key, and adjustment rows carry DBNull and an empty string for the bill type.
            DataTable table = new DataTable();
            table.Columns.Add("ParentTransNo", typeof(int));
            table.Columns.Add("BillTypeKey", typeof(int));
            table.Columns.Add("BillType", typeof(string));
            table.Columns.Add("CreditType", typeof(string));
            table.Columns.Add("AvailableAmount", typeof(decimal));
            return table;
        }

        /// <summary>The overpaid bills: their key, bill type, and the credit as a negative amount.</summary>
        public DataTable OverPayments()
        {
            DataTable table = CreditTable();
            // A bill counts as overpaid when CurrentUnpaidAmount(false) is below zero. That
            // negative value is stored as the available amount, so an unpaid amount of -30 gives a
            // row with -30.
            foreach (Bill bill in Bills(m_AccountKey, NullDefault.IntDefault).Where(b => b.CurrentUnpaidAmount(false) < 0))
                table.Rows.Add(bill.BillKey, bill.BillType.BillTypeKey, bill.BillType.BillType, Overpayment, bill.CurrentUnpaidAmount(false));
            return table;
        }

        /// <summary>The credit adjustments not yet billed: their key, type and negative amount.</summary>
        public DataTable CreditAdjustmentDetails()
        {
            DataTable table = CreditTable();
            foreach (Adjustment adjustment in CreditAdjustments())
                table.Rows.Add(adjustment.AdjustmentKey, DBNull.Value, "", adjustment.AdjustmentTypeSetup.Code, adjustment.Amount);
            return table;
        }

        public bool HasCredits()
        {
            return Bills(m_AccountKey, NullDefault.IntDefault).Any(b => b.CurrentUnpaidAmount(false) < 0) || CreditAdjustments().Count > 0;
        }

        public static bool HasAdjustmentType(string code)
        {
            AdjustmentTypeSetup setup = new AdjustmentTypeSetup();
            return BillingQuery.LoadFirst(setup, BillingQuery.Where(BillingQuery.Is("AdjustmentTypeSetup.Code", code)), null).IsSuccess
                && setup.PrimaryKey != NullDefault.IntDefault;
        }

        /// <summary>
        /// Moves the amounts chosen in the grid rows (gcTranNo, gcCreditType, gcAvailableCredit,
        /// gcCreditAmount) off their credits onto the latest bill of the bill type on the account.
        /// </summary>
        public Result Move(DataTable rows, int toAccountKey, int toBillTypeKey)
        {
            // Since bills are in ascending due-date order, the last one is the latest due. An
            // account with no bill of the type gets error 1, and nothing is changed.
            Bill target = Bills(toAccountKey, toBillTypeKey).LastOrDefault();
            if (target == null)
                return new Result(this, 1, ResultSeverity.Error, "The account has no bill of the bill type to take the credit");
            Result result = Result.Success;
            foreach (DataRow row in rows.Rows)
            {
                double chosen = Number(row["gcCreditAmount"]);
                // Blank cells read as 0 through Number, so rows with nothing chosen, or with zero
                // or a negative amount, are skipped.
                if (chosen <= 0)
                    continue;
                decimal amount = (decimal)chosen;
                // Rows are checked one at a time, so when a later row fails this check, earlier
                // rows' credits have already been updated while the target is not saved.
                if (chosen > Number(row["gcAvailableCredit"]))
                    return new Result(this, 2, ResultSeverity.Error, "A credit amount is more than the credit available");
                int source = Converter.CastToInt(row["gcTranNo"]);
                if (Converter.CastToString(row["gcCreditType"]) == Overpayment)
                {
                    Bill bill = new Bill { BillKey = source };
                    result += bill.LoadByKey();
                    // The overpaid bill's PRAdjustment goes up by the amount moved off it.
                    bill.PRAdjustment += amount;
                    result += bill.Update();
                }
                else
                {
                    Adjustment adjustment = new Adjustment { AdjustmentKey = source };
                    result += adjustment.LoadByKey();
                    // The adjustment amount is negative, so adding moves it toward zero: -50 with
                    // 20 moved becomes -30.
                    adjustment.Amount += amount;
                    result += adjustment.Update();
                }
                // The target collects the negative of every amount moved and is saved once, after
                // the loop.
                target.PRAdjustment -= amount;
            }
            result += target.Update();
            return result;
        }

        private static double Number(object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToDouble(value);
        }

        /// <summary>
        /// Applies the account's credits to its bills that are due by the date, oldest first; with
        /// sameBillType a credit only pays bills of its own bill type.
        /// </summary>
        public Result Reconcile(DateTime asOf, bool sameBillType)
        {
            Result result = Result.Success;
            List<Bill> bills = Bills(m_AccountKey, NullDefault.IntDefault);
            // Debts are taken from the same Bill objects as the credits, so PRAdjustment changes
            // made while one credit is applied stay on those objects when the next credit is
            // applied.
            List<Bill> debts = bills.Where(b => b.CurrentUnpaidAmount(false) > 0 && b.DueDate <= asOf).ToList();
            foreach (Bill credit in bills.Where(b => b.CurrentUnpaidAmount(false) < 0))
                foreach (Bill debt in debts.Where(d => !sameBillType || d.BillType.BillTypeKey == credit.BillType.BillTypeKey))
                {
                    // The amount is the smaller of the credit left and the debt owed: a credit at
                    // -30 against a debt of 50 gives 30. When either side reports nothing left,
                    // the pair is skipped.
                    decimal amount = Math.Min(-credit.CurrentUnpaidAmount(false), debt.CurrentUnpaidAmount(false));
                    if (amount <= 0)
                        continue;
                    credit.PRAdjustment += amount;
                    debt.PRAdjustment -= amount;
                }
            // With sameBillType the adjustments get an empty list of debts and pay nothing.
            // Otherwise they pay the due bills after the bill credits have.
            foreach (Adjustment credit in CreditAdjustments())
                foreach (Bill debt in sameBillType ? new List<Bill>() : debts)
                {
                    decimal amount = Math.Min(-credit.Amount, debt.CurrentUnpaidAmount(false));
                    if (amount <= 0)
                        continue;
                    // Amount changes after each debt, so the next debt sees only what is left, and
                    // the adjustment is saved after every debt it pays.
                    credit.Amount += amount;
                    debt.PRAdjustment -= amount;
                    result += credit.Update();
                }
            // Every loaded bill is updated, whether or not it changed, and each result is added
            // into the one returned.
            foreach (Bill bill in bills)
                result += bill.Update();
            return result;
        }
    }
}
