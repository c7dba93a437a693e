/*
 * Keeps one surety bond row, with its account and contact held as keys; Add forces an insert and
 * Update syncs both references before the base write.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A surety bond of an account.</summary>
    public class SuretyBond : BusinessComponent, ISuretyBond
    {
        public int SuretyBondKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public IAccount Account { get { return Ref<Account>(); } set { SetRef(value); } }

        public IContact Contact { get { return Ref<Contact>(); } set { SetRef(value); } }

        public string PolicyNumber { get { return Get<string>(); } set { Set(value); } }

        public decimal PolicyAmount { get { return Get<decimal>(); } set { Set(value); } }

        public decimal CollectedAmount { get { return Get<decimal>(); } set { Set(value); } }

        public DateTime CollectedOn { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime EffectiveDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime ExpiryDate { get { return Get<DateTime>(); } set { Set(value); } }

        /// <summary>Writes the bond, with the account and contact it holds now, as a new row.</summary>
        public Result Add()
        {
            // The base Update inserts when the key is the int default, so even a loaded bond
            // becomes a new row with the returned key.
            PrimaryKey = NullDefault.IntDefault;
            return Update();
        }

        public override Result Update()
        {
            // Reading each reference and setting it back writes the key its held component has
            // now; one without a key stores null.
            Account = Account;
            Contact = Contact;
            return base.Update();
        }
    }
}
