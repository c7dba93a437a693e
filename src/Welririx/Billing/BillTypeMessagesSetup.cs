using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A message set for an account's bills; it is pending until a bill has printed it.</summary>
    public class BillTypeMessagesSetup : BusinessComponent, IBillTypeMessagesSetup
    {
        /// <summary>The code of the result of adding a message the account already has.</summary>
        public const long DuplicateRecord = 9141995L;

        public int BillTypeMessagesSetupKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public IAccount Account { get { return Ref<Account>(); } set { SetRef(value); } }

        public IMessages Message { get { return Ref<Messages>(); } set { SetRef(value); } }

        public DateTime AddedDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        /// <summary>Adds the message to the account now, unless the account already has it.</summary>
        public Result Add()
        {
            BillTypeMessagesSetupCollection existing = new BillTypeMessagesSetupCollection();
            existing.Load(BillingQuery.Where(
                BillingQuery.Is("BillTypeMessagesSetup.Account", Account.PrimaryKey),
                BillingQuery.Is("BillTypeMessagesSetup.Message", Message.PrimaryKey)));
            if (existing.Count > 0)
                return new Result(this, DuplicateRecord, ResultSeverity.Error, "The account already has this message");
            PrimaryKey = NullDefault.IntDefault;
            AddedDateTime = ServerApplication.GetDateNow();
            return Update();
        }

        public override Result Update()
        {
            Account = Account;
            Message = Message;
            return base.Update();
        }
    }
}
