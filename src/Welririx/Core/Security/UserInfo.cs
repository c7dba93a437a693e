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

        /// <summary>The UserInfo of a user handed to a component: a UserInfo, or the signed-in user's.</summary>
        public static UserInfo Of(object user)
        {
            return user as UserInfo ?? ((SignedInUser)user).UserInfo;
        }

        /// <summary>The provider of the database that holds the user's data.</summary>
        public DataProvider UsersDefaultProvider
        {
            get { return new DataProvider(); }
        }
    }
}
