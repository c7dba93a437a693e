using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Resources
{
    /// <summary>The identity of a contact: its name and credit rating.</summary>
    public class ContactIdentity : BusinessComponent, IContactIdentity
    {
        public int IdentityKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public string FirstName { get { return Get<string>(); } set { Set(value); } }

        public string MiddleName { get { return Get<string>(); } set { Set(value); } }

        public string LastName { get { return Get<string>(); } set { Set(value); } }

        public string CreditRating { get { return Get<string>(); } set { Set(value); } }

        public int CreditScore { get { return Get<int>(); } set { Set(value); } }

        /// <summary>First, middle and last name, the empty ones left out.</summary>
        public string FullName
        {
            get { return string.Join(" ", new[] { FirstName, MiddleName, LastName }.Where(n => n.Length > 0)); }
        }

        /// <summary>Fills the information with the name, rating and score of the identity of the key;
        /// NoDataFound when the identity has no credit rating.</summary>
        public Result GetIdentityCreditRatingInformation(int identityKey, ref IdentityCreditScoreInformation information)
        {
            ContactIdentity identity = new ContactIdentity { IdentityKey = identityKey };
            Result result = identity.LoadByKey();
            if (!result.IsSuccess)
                return result;
            information.IdentityFullName = identity.FullName;
            information.IdentityCreditRating = identity.CreditRating;
            information.IdentityCreditScore = identity.CreditScore;
            if (identity.CreditRating.Length == 0)
                return new Result(this, Result.NoDataFound, ResultSeverity.Info, "No credit rating for " + identity.FullName);
            return result;
        }
    }
}
