/*
 * Loads all of an account's services and then keeps only those whose asset kind matches the
 * request.
 */
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>Services of accounts.</summary>
    public class AccountServiceCollection : BusinessCollection<AccountService, IAccountService>, IAccountServiceCollection
    {
        /// <summary>Loads the account's services that bill from an asset (assetBased) or from none.</summary>
        public Result GetAccountServices(int accountKey, bool assetBased)
        {
            // Every service of the account is loaded here; the asset test runs afterwards on each
            // loaded service's options.
            Result result = Load(new DBOperativeCollection
            {
                new IDOperativeByCommonID("Billing", "AccountService.Account", ComparisonOperator.Equals, accountKey)
            });
            // A copy made with ToList is iterated, so Remove does not alter the collection being
            // enumerated; a service counts as asset-based when its asset type is anything but
            // Undefined.
            foreach (IAccountService service in this.ToList())
                if ((service.ServiceOptions.AssetType != ServiceDefinitionAssetType.Undefined) != assetBased)
                    Remove(service);
            // The result is that of the load alone; the removals add nothing to it.
            return result;
        }
    }
}
