using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A group of the account page, and whether it is shown.</summary>
    public class AccountPageGroupLayout : BusinessComponent, IAccountPageGroupLayout
    {
        public string GroupName { get { return Get<string>(); } set { Set(value); } }

        public bool IsDisplayed { get { return Get<bool>(); } set { Set(value); } }
    }
}
