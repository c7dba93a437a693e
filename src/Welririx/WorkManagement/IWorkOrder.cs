using System;
using Welririx.Core.Business;

namespace Welririx.WorkManagement
{
    /// <summary>Work to be done, or done, at an account or address.</summary>
    public interface IWorkOrder : IComponent
    {
        int WorkOrderNumber { get; }

        IActivity Activity { get; }

        DateTime ScheduledDateTime { get; }

        DateTime CompletedDateTime { get; }
    }
}
