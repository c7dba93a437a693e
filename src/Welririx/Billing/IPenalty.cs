using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A penalty charged to an account, which its transactions point at.</summary>
    public interface IPenalty : IComponent
    {
        int PenaltyKey { get; set; }
    }
}
