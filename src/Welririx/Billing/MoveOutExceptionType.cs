namespace Welririx.Billing
{
    /// <summary>Why an account's move out did not complete.</summary>
    public enum MoveOutExceptionType
    {
        None,
        NoMoveOutMeterReadingFound,
        AdminHold
    }
}
