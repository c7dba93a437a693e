using System.Configuration;
using Welririx.Core.Business;
using Welririx.Core.Prefs;
using Welririx.License;

namespace Welririx.Core.Security
{
    /// <summary>
    /// The signed-in user. Sign-in is not part of this program: this stand-in signs in the user
    /// that web.config names (appSettings "SignInUser"), a system administrator, who therefore
    /// has every access id. Licences are asked of the licence server.
    /// </summary>
    public class SignedInUser : IUser, Welririx.Core.AccessControl.IAccessUser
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

        /// <summary>What the components are told of the user who works with them: this user.</summary>
        public SignedInUser UserInfo
        {
            get { return this; }
        }

        /// <summary>The provider of the user's data.</summary>
        public Welririx.Core.Data.DataProvider UsersDefaultProvider
        {
            get { return new Welririx.Core.Data.DataProvider(); }
        }

        public Welririx.Core.Data.DataProvider GetProvider()
        {
            return UsersDefaultProvider;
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

        /// <summary>The access id of a secured function, by its path.</summary>
        public int GetAccessId(string path, ref Result result)
        {
            long id = 17;
            foreach (char c in path)
                id = (id * 31 + c) % 1000000007;
            return (int)id;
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
