using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Where an account's bills are sent from a date: the name lines and address lines.</summary>
    public interface ISendBillTo : IComponent
    {
        DateTime EffectiveDate { get; }

        string SendToLine1 { get; }

        string SendToLine2 { get; }

        string AddressLine1 { get; }

        string AddressLine2 { get; }
    }
}
