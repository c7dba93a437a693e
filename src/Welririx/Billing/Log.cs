/*
 * Maps one account log entry: its key, its log type, the dates it covers and its comments.
 */
using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A log entry of an account.</summary>
    public class Log : BusinessComponent, ILog
    {
        /// <summary>
        /// LogKey reads and writes the component's primary key.
        /// </summary>
        public int LogKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public ILogType Type { get { return Ref<LogType>(); } set { SetRef(value); } }

        public DateTime LogFromDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime LogToDate { get { return Get<DateTime>(); } set { Set(value); } }

        public string Comments { get { return Get<string>(); } set { Set(value); } }
    }
}
