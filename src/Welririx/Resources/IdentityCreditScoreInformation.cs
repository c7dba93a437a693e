namespace Welririx.Resources
{
    /// <summary>The credit rating and score of an identity, with its name.</summary>
    public class IdentityCreditScoreInformation
    {
        public string IdentityFullName { get; set; }

        public string IdentityCreditRating { get; set; }

        public int IdentityCreditScore { get; set; }
    }
}
