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
    public class SignedInUser : Welririx.Core.AccessControl.IAccessUser
    {
        public string Name { get; private set; }
        public Preferences Preferences { get; private set; }

        private SignedInUser(string name)
        {
            Name = name;
            Preferences = new Preferences(name);
        }

        public static SignedInUser Current
        {
            get { return new SignedInUser(ConfigurationManager.AppSettings["SignInUser"]); }
        }

        public UserInfo UserInfo
        {
            get { return new UserInfo(Name); }
        }

        /// <summary>The user's employee record: the employee whose EmployeeID is the user's name.</summary>
        public Welririx.Resources.IEmployee Employee
        {
            get
            {
                Welririx.Resources.EmployeeCollection employees = new Welririx.Resources.EmployeeCollection { EmployeeID = Name };
                employees.Load();
                return employees.Count > 0 ? employees[0] : new Welririx.Resources.Employee();
            }
        }

        /// <summary>The provider of the user's data.</summary>
        public Welririx.Core.Data.DataProvider GetProvider()
        {
            return UserInfo.UsersDefaultProvider;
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
