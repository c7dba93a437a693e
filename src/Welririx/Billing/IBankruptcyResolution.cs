using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A way a bankruptcy is resolved.</summary>
    public interface IBankruptcyResolution : IComponent
    {
        string Code { get; }
    }
}
