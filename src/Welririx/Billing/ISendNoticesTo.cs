using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Someone who is sent copies of an account's notices for a period: name lines, address lines and how many copies.</summary>
    public interface ISendNoticesTo : IComponent
    {
        DateTime FromDate { get; }

        DateTime ToDate { get; }

        int SendNoticesQuantity { get; }

        string SendToLine1 { get; }

        string SendToLine2 { get; }

        string AddressLine1 { get; }

        string AddressLine2 { get; }
    }
}
