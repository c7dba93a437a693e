using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Where an account's bills are sent from a date: the name lines and address lines.</summary>
    public class SendBillTo : BusinessComponent, ISendBillTo
    {
        public DateTime EffectiveDate { get { return Get<DateTime>(); } set { Set(value); } }

        public string SendToLine1 { get { return Get<string>(); } set { Set(value); } }

        public string SendToLine2 { get { return Get<string>(); } set { Set(value); } }

        public string AddressLine1 { get { return Get<string>(); } set { Set(value); } }

        public string AddressLine2 { get { return Get<string>(); } set { Set(value); } }
    }
}
