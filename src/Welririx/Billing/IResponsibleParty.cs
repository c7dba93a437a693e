using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Who is responsible for an account from a date: the names of the parties.</summary>
    public interface IResponsibleParty : IComponent
    {
        DateTime EffectiveDate { get; }

        string ResponsibleParty { get; }
    }
}
