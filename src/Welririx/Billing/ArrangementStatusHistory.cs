/*
 * Maps one status change row of a payment arrangement, its status kept as the enum member's name.
 */
using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A change of status of a payment arrangement, added at AddedDateTime.</summary>
    public class ArrangementStatusHistory : BusinessComponent, IArrangementStatusHistory
    {
        public ArrangementStatus Status { get { return EnumColumn.Parse<ArrangementStatus>(Get<string>()); } set { Set(value.ToString()); } }

        /// <summary>
        /// The lower-case property maps explicitly to the IsClosed column.
        /// </summary>
        public bool isClosed { get { return Get<bool>("IsClosed"); } set { Set(value, "IsClosed"); } }

        public DateTime ChangedDateTime { get { return Get<DateTime>(); } set { Set(value); } }
    }
}
