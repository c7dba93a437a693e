/*
 * Maps a line item setup row: its code, the text printed for it and its kind.
 */
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>The setup of a kind of line item.</summary>
    public class LineItemSetup : BusinessComponent, ILineItemSetup
    {
        public string Code { get { return Get<string>(); } set { Set(value); } }

        public string PrintText { get { return Get<string>(); } set { Set(value); } }

        /// <summary>
        /// Stored as the int type number, so Deposits and Deposit read back as one value.
        /// </summary>
        public LineItemSetupTypeIndicator TypeIndicator { get { return (LineItemSetupTypeIndicator)Get<int>(); } set { Set((int)value); } }
    }
}
