using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A way a dispute is resolved.</summary>
    public interface IDisputeResolution : IComponent
    {
        string Code { get; }
    }
}
