using System;
using Welririx.Core.Business;

namespace Welririx.WorkManagement
{
    /// <summary>Work to be done, or done, at an account or address.</summary>
    public class WorkOrder : BusinessComponent, IWorkOrder
    {
        public int WorkOrderNumber { get { return PrimaryKey; } }

        public IActivity Activity { get { return Ref<Activity>(); } }

        public DateTime ScheduledDateTime { get { return Get<DateTime>(); } }

        public DateTime CompletedDateTime { get { return Get<DateTime>(); } }
    }
}
