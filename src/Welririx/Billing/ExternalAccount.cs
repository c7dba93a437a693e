/*
 * Exposes an account that another system keeps for the same customer as typed properties over the
 * component's stored values, with its key aliased to the primary key.
 */
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>An account that another system keeps for the same customer.</summary>
    public class ExternalAccount : BusinessComponent, IExternalAccount
    {
        public int ExternalAccountKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public string ExternalAccountNo { get { return Get<string>(); } set { Set(value); } }

        public string ExternalAccountType { get { return Get<string>(); } set { Set(value); } }

        public string Comments { get { return Get<string>(); } set { Set(value); } }
    }
}
