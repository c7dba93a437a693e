using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A change of status of a payment arrangement.</summary>
    public interface IArrangementStatusHistory : IComponent
    {
        ArrangementStatus Status { get; }

        bool isClosed { get; }

        DateTime ChangedDateTime { get; }
    }
}
