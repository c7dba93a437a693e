using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A way a bankruptcy is resolved.</summary>
    public class BankruptcyResolution : BusinessComponent, IBankruptcyResolution
    {
        public string Code { get { return Get<string>(); } set { Set(value); } }
    }
}
