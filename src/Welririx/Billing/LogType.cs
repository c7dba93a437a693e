/*
 * Maps a log type that Log.Type refers to: its code and description text.
 */
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A type of account log entry.</summary>
    public class LogType : BusinessComponent, ILogType
    {
        public string Code { get { return Get<string>(); } set { Set(value); } }

        public string Description { get { return Get<string>(); } set { Set(value); } }
    }
}
