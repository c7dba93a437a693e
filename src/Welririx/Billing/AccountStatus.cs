/*
 * Single-letter codes held in an account's Status column, one constant per status.
 */
namespace Welririx.Billing
{
    /// <summary>The status codes of an account, as held in Account.Status.</summary>
    public static class AccountStatus
    {
        public const string Active = "A";
        public const string Open = "O";
        public const string Pending = "P";
        public const string Closed = "C";
        public const string Final = "F";
        public const string Void = "V";
        public const string Suspend = "S";
        public const string Frozen = "Z";
        public const string Transfer = "T";
        public const string MoveInInitiated = "M";
        /// <summary>
        /// Shares the code O with Open, so a stored O reads as either status.
        /// </summary>
        public const string MoveInComplete = "O";
        public const string MoveOutInProgress = "U";
    }
}
