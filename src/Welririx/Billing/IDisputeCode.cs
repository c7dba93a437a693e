using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The code of a kind of dispute.</summary>
    public interface IDisputeCode : IComponent
    {
        string Code { get; }
    }
}
