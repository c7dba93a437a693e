using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A step of the delinquency process: its level, and how many days a delinquency stays at it.</summary>
    public interface IDelinquencyMilestone : IComponent
    {
        string Code { get; }

        int Level { get; }
    }
}
