using Welririx.Core.Business;

namespace Welririx.WorkManagement
{
    /// <summary>The kind of work that a work order does, by its code.</summary>
    public class Activity : BusinessComponent, IActivity
    {
        public string ActivityCode { get { return Get<string>(); } }
    }
}
