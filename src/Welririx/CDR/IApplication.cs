using System;
using Welririx.Core.Business;

namespace Welririx.CDR
{
    /// <summary>An application of an account for a permit, licence or plan, or a code enforcement case;
    /// open until it has a closed date (issued, approved or resolved).</summary>
    public interface IApplication : IComponent
    {
        /// <summary>Building, Planning, Project, CodeEnforcement, BusinessLicense, TradeLicense or Use.</summary>
        string Kind { get; }

        string Number { get; }

        string Code { get; }

        DateTime AppliedDateTime { get; }

        DateTime ClosedDateTime { get; }
    }
}
