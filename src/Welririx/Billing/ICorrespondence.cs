using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The correspondence (the printed output) of a bill.</summary>
    public interface ICorrespondence : IComponent
    {
        int CorrespondenceKey { get; }
    }
}
