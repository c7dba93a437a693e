using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The trade waste information of an account.</summary>
    public interface IAccountTradeWaste : IComponent
    {
        int AccountTradeWasteKey { get; }

        /// <summary>Loads the account's latest trade waste information; none leaves this empty.</summary>
        Result GetLastTradeWasteByAccountKey(int accountKey);
    }
}
