using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The setup of a kind of adjustment.</summary>
    public class AdjustmentTypeSetup : BusinessComponent, IAdjustmentTypeSetup
    {
        public string Code { get { return Get<string>(); } set { Set(value); } }

        public string PrintText { get { return Get<string>(); } set { Set(value); } }
    }
}
