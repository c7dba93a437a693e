using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A quick link of the account page, and whether it is shown.</summary>
    public interface IAccountPageQLinkLayout : IComponent
    {
        int AccountPageQLinkLayoutKey { get; set; }

        string QuickLink { get; }

        bool IsDisplayed { get; }
    }
}
