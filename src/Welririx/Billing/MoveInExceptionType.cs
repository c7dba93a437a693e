namespace Welririx.Billing
{
    /// <summary>Why an account's move in did not complete.</summary>
    public enum MoveInExceptionType
    {
        None,
        NoMoveInMeterReadingFound,
        AdminHold
    }
}
