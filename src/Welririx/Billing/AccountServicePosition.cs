using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>A meter position (an address and a position there) that an account service bills from, for a period.</summary>
    public class AccountServicePosition : BusinessComponent, IAccountServicePosition
    {
        internal int AddressKey { get { return Get<int>("Address"); } }

        public int Position { get { return Get<int>(); } set { Set(value); } }

        public DateTime StartDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime StopDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        /// <summary>The meter at the position subtracts its usage from the service.</summary>
        public bool IsSubtractive { get { return Get<bool>(); } set { Set(value); } }

        /// <summary>The key of the reading taken when the position started.</summary>
        public int MoveInReading { get { return Get<int>(); } set { Set(value); } }

        /// <summary>The key of the reading taken when the position stopped.</summary>
        public int MoveOutReading { get { return Get<int>(); } set { Set(value); } }

        /// <summary>Loads the first position that the where selects.</summary>
        public Result Load(DBOperativeCollection where)
        {
            Clear();
            return BillingQuery.LoadFirst(this, where, null);
        }
    }
}
