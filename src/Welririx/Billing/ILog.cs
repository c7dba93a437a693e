using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A log entry of an account, covering a period.</summary>
    public interface ILog : IComponent
    {
        int LogKey { get; set; }

        ILogType Type { get; }

        DateTime LogFromDate { get; }

        DateTime LogToDate { get; }

        string Comments { get; }
    }
}
