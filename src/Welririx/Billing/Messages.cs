using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A bill message text. Load finds it by Code, LoadByKey by its key.</summary>
    public class Messages : BusinessComponent, IMessages
    {
        public int MessagesKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public string Code { get { return Get<string>(); } set { Set(value); } }

        public string Text { get { return Get<string>(); } set { Set(value); } }

        public override Result Load()
        {
            return BillingQuery.LoadFirst(this, BillingQuery.Where(BillingQuery.Is("Messages.Code", Code)), null);
        }
    }
}
