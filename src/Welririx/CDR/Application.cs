using System;
using Welririx.Core.Business;

namespace Welririx.CDR
{
    /// <summary>An application of an account for a permit, licence or plan, or a code enforcement case;
    /// open until it has a closed date (issued, approved or resolved).</summary>
    public class Application : BusinessComponent, IApplication
    {
        public string Kind { get { return Get<string>(); } }

        public string Number { get { return Get<string>(); } }

        public string Code { get { return Get<string>(); } }

        public DateTime AppliedDateTime { get { return Get<DateTime>(); } }

        public DateTime ClosedDateTime { get { return Get<DateTime>(); } }
    }
}
