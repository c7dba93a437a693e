using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A penalty charged to an account.</summary>
    public class Penalty : BusinessComponent, IPenalty
    {
        public int PenaltyKey { get { return PrimaryKey; } set { PrimaryKey = value; } }
    }
}
