/*
 * Maps a dispute record onto typed properties: plain fields go through the component's Get and Set
 * accessors, and linked records go through Ref and SetRef. The key is the component's primary key.
 * DisputeCollection's pending query selects disputes whose Resolution is null.
 */
using System;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A dispute of an account; it is pending until it has a resolution.</summary>
    public class Dispute : BusinessComponent, IDispute
    {
        /// <summary>
        /// Aliases PrimaryKey rather than reading a stored field.
        /// </summary>
        public int DisputeKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public IBill Bill { get { return Ref<Bill>(); } set { SetRef(value); } }

        public ILineItem LineItem { get { return Ref<LineItem>(); } set { SetRef(value); } }

        public IPayment Payment { get { return Ref<Payment>(); } set { SetRef(value); } }

        public IDisputeCode DisputeCode { get { return Ref<DisputeCode>(); } set { SetRef(value); } }

        public IEmployee AssignedTo { get { return Ref<Employee>(); } set { SetRef(value); } }

        public DateTime AssignedDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        public IDisputeResolution Resolution { get { return Ref<DisputeResolution>(); } set { SetRef(value); } }

        public DateTime ResolutionDateTime { get { return Get<DateTime>(); } set { Set(value); } }
    }
}
