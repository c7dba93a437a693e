using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A bill run, of one bill type.</summary>
    public class BillRun : BusinessComponent, IBillRun
    {
        public IBillType BillType { get { return Ref<BillType>(); } }
    }
}
