/*
 * Declares account services with positional access and a load by account key, with an assetBased
 * switch passed through.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Services of accounts.</summary>
    public interface IAccountServiceCollection : IComponentCollection, IEnumerable<IAccountService>
    {
        IAccountService this[int index] { get; }

        Result GetAccountServices(int accountKey, bool assetBased);
    }
}
