using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A group of the account page, and whether it is shown.</summary>
    public interface IAccountPageGroupLayout : IComponent
    {
        string GroupName { get; }

        bool IsDisplayed { get; }
    }
}
