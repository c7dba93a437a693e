/*
 * Holds a bankruptcy row and, in CreateBankruptcyAccount, writes it and marks its account bankrupt
 * inside one named transaction, rolling back if either step throws.
 */
using System;
using Npgsql;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>A bankruptcy of an account's holder; it is active while it has no resolution.</summary>
    public class Bankruptcy : BusinessComponent, IBankruptcy
    {
        public int BankruptcyKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public IAccount Account { get { return Ref<Account>(); } set { SetRef(value); } }

        public string BankruptcyNumber { get { return Get<string>(); } set { Set(value); } }

        public IBankruptcyType BankruptcyType { get { return Ref<BankruptcyType>(); } set { SetRef(value); } }

        /// <summary>
        /// Stored as the enum member's name and parsed back on read.
        /// </summary>
        public BankruptcyStatus BankruptcyStatus { get { return EnumColumn.Parse<BankruptcyStatus>(Get<string>()); } set { Set(value.ToString()); } }

        public DateTime BankruptcyDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        public decimal BankruptcyInitialAmount { get { return Get<decimal>(); } set { Set(value); } }

        public DateTime FinalizedDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        public IBankruptcyResolution Resolution { get { return Ref<BankruptcyResolution>(); } set { SetRef(value); } }

        public DateTime ResolvedDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        public decimal DischargedDebt { get { return Get<decimal>(); } set { Set(value); } }

        public string Comments { get { return Get<string>(); } set { Set(value); } }

        /// <summary>Records the bankruptcy for its account and sets the account's IsBankrupt flag, both or neither.</summary>
        public Result CreateBankruptcyAccount()
        {
            // The same name is given to the commit and the rollback below, which pair with this
            // begin.
            BeginTransaction("CreateBankruptcyAccount");
            try
            {
                Account = Account;
                // Any key set earlier is cleared before Update, so a component reused after a load
                // does not carry that key into the write.
                PrimaryKey = NullDefault.IntDefault;
                Result result = Update();
                // The flag is written as the text Y for the account's key; an exception here still
                // reaches the rollback below.
                Database.Query("UPDATE Account SET IsBankrupt = @flag WHERE AccountKey = @key",
                    new[] { new NpgsqlParameter("@flag", "Y"), new NpgsqlParameter("@key", Account.PrimaryKey) });
                // Update's result is combined with the commit's instead of being checked first, so
                // the flag is set whatever Update returned.
                return result + CommitTransaction("CreateBankruptcyAccount");
            }
            catch
            {
                // Any exception undoes the begun transaction and is rethrown unchanged, so callers
                // get the exception, not a Result.
                RollBackTransaction("CreateBankruptcyAccount");
                throw;
            }
        }
    }
}
