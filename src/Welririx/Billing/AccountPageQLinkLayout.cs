using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A quick link of the account page, and whether it is shown.</summary>
    public class AccountPageQLinkLayout : BusinessComponent, IAccountPageQLinkLayout
    {
        public int AccountPageQLinkLayoutKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public string QuickLink { get { return Get<string>(); } set { Set(value); } }

        public bool IsDisplayed { get { return Get<bool>(); } set { Set(value); } }
    }
}
