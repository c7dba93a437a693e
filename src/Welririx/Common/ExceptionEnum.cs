namespace Welririx.Common
{
    /// <summary>Result codes of the failures the applets report.</summary>
    public struct ExceptionEnum
    {
        /// <summary>A component or control that had to be there was null.</summary>
        public const long UnexpectedNULL = 1001;
    }
}
