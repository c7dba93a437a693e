using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Someone who is sent copies of an account's bills for a period: name lines, address lines and how many copies.</summary>
    public interface ISendCopiesTo : IComponent
    {
        DateTime FromDate { get; }

        DateTime ToDate { get; }

        int SendCopiesQuantity { get; }

        string SendToLine1 { get; }

        string SendToLine2 { get; }

        string AddressLine1 { get; }

        string AddressLine2 { get; }
    }
}
