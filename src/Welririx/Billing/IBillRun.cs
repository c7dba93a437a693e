using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The bill run that produced a bill.</summary>
    public interface IBillRun : IComponent
    {
        IBillType BillType { get; }
    }
}
