using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A way a dispute is resolved.</summary>
    public class DisputeResolution : BusinessComponent, IDisputeResolution
    {
        public string Code { get { return Get<string>(); } set { Set(value); } }
    }
}
