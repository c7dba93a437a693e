using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The description of a code of one kind (a billing cycle, an area, a property use...).</summary>
    public class CodeDescription : BusinessComponent
    {
        public string Description { get { return Get<string>(); } set { Set(value); } }
    }
}
