using Welririx.Core.Data;

namespace Welririx.Core.Security
{
    /// <summary>Who works with a component: the user's name and the data provider of the user's data.</summary>
    public class UserInfo
    {
        public string UserName { get; private set; }

        public UserInfo(string userName)
        {
            UserName = userName;
        }

        /// <summary>The provider of the database that holds the user's data.</summary>
        public DataProvider UsersDefaultProvider
        {
            get { return new DataProvider(); }
        }
    }
}
