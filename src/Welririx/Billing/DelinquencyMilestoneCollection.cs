using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The milestones of the delinquency process, found by level.</summary>
    public class DelinquencyMilestoneCollection : BusinessCollection<DelinquencyMilestone, IDelinquencyMilestone>
    {
        public int Level { get { return GetFilter<int>(); } set { SetFilter(value); } }
    }
}
