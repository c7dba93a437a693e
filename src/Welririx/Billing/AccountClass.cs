using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A class of accounts, and what accounts of the class may have.</summary>
    public class AccountClass : BusinessComponent, IAccountClass
    {
        public string Code { get { return Get<string>(); } set { Set(value); } }

        public string Description { get { return Get<string>(); } set { Set(value); } }

        public bool AllowSuretyBond { get { return Get<bool>(); } set { Set(value); } }

        public bool AllowTradeWaste { get { return Get<bool>(); } set { Set(value); } }
    }
}
