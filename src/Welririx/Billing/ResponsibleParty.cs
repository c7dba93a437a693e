using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Who is responsible for an account from a date: the names of the parties.</summary>
    public class ResponsibleParty : BusinessComponent, IResponsibleParty
    {
        public DateTime EffectiveDate { get { return Get<DateTime>(); } set { Set(value); } }

        /// <summary>The names of the parties, joined with " &amp; ".</summary>
        string IResponsibleParty.ResponsibleParty { get { return Get<string>("ResponsibleParty"); } }
    }
}
