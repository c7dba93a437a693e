/*
 * Result codes shared by the applets, held as long constants numbered 100 to 103.
 */
namespace Welririx.Core
{
    /// <summary>Result codes that the applets share.</summary>
    public static class CustomCodes
    {
        public const long ComponentIsNull = 100;
        public const long ComponentIsNullFromCompList = 101;
        public const long ControlNotFound = 102;
        public const long ControlExpectationFailure = 103;
    }
}
