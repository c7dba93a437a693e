using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A type of bankruptcy.</summary>
    public interface IBankruptcyType : IComponent
    {
        string Code { get; }
    }
}
