using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A step of the delinquency process: its level, and how many days a delinquency stays at it.</summary>
    public class DelinquencyMilestone : BusinessComponent, IDelinquencyMilestone
    {
        public string Code { get { return Get<string>(); } set { Set(value); } }

        public int Level { get { return Get<int>(); } set { Set(value); } }

        /// <summary>The days from reaching the milestone to its due date.</summary>
        public int DaysDue { get { return Get<int>(); } set { Set(value); } }
    }
}
