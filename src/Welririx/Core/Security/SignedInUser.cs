using System.Configuration;
using Welririx.Core.Prefs;
using Welririx.License;

namespace Welririx.Core.Security
{
    /// <summary>
    /// The signed-in user. Sign-in is not part of this program: this stand-in signs in the user
    /// that web.config names (appSettings "SignInUser"), a system administrator, who therefore
    /// has every access id. Licences are asked of the licence server.
    /// </summary>
    public class SignedInUser
    {
        public string Name { get; private set; }
        public Preferences Preferences { get; private set; }

        private SignedInUser(string name)
        {
            Name = name;
            Preferences = new Preferences(name);
        }

        public SignedInUser UserInfo
        {
            get { return this; }
        }

        public static SignedInUser Current
        {
            get { return new SignedInUser(ConfigurationManager.AppSettings["SignInUser"]); }
        }

        /// <summary>A system administrator holds every access id.</summary>
        public bool HasAccess(long accessID)
        {
            return true;
        }

        public bool HasPurchasedServerLicense(string product)
        {
            return LicenseServer.HasPurchased(product);
        }
    }
}
