using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A user's choice between the default and their own layout of the account page.</summary>
    public interface IAccountPagePreference : IComponent
    {
        bool IsDefaultGroupSetupUsed { get; }

        bool IsDefaultQLinkSetupUsed { get; }

        Result LoadByCurrentUser();
    }
}
