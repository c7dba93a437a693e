using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A type of account log entry.</summary>
    public interface ILogType : IComponent
    {
        string Code { get; }

        string Description { get; }
    }
}
