/*
 * Maps a one-off charge: its key, its amount and the line item setup that says what kind of charge
 * it is.
 */
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>A one-off charge to an account.</summary>
    public class OneoffCharge : BusinessComponent, IOneoffCharge
    {
        public int OneoffChargeKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public decimal Amount { get { return Get<decimal>(); } set { Set(value); } }

        public ILineItemSetup LineItemSetup { get { return Ref<LineItemSetup>(); } set { SetRef(value); } }
    }
}
