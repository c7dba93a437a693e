using System;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>Someone who is sent copies of an account's notices for a period: name lines, address lines and how many copies.</summary>
    public class SendNoticesTo : BusinessComponent, ISendNoticesTo
    {
        public DateTime FromDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime ToDate { get { return Get<DateTime>(); } set { Set(value); } }

        public int SendNoticesQuantity { get { return Get<int>(); } set { Set(value); } }

        public string SendToLine1 { get { return Get<string>(); } set { Set(value); } }

        public string SendToLine2 { get { return Get<string>(); } set { Set(value); } }

        public string AddressLine1 { get { return Get<string>(); } set { Set(value); } }

        public string AddressLine2 { get { return Get<string>(); } set { Set(value); } }
    }
}
