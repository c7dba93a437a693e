using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The setup of the account viewer's custom tab: whether it shows.</summary>
    public interface IMAPCustomTabSetup : IComponent
    {
        int MAPCustomTabSetupKey { get; }

        bool IsVisible { get; }

        /// <summary>Loads the setup; none leaves this empty.</summary>
        Result GetMAPCustomTabSetup();
    }
}
