namespace Welririx.Core
{
    /// <summary>Values the applets share.</summary>
    public static class WebAppletConstant
    {
        /// <summary>The key of a child component not saved yet; saved keys are above it.</summary>
        public const int NewChildKey = 0;
    }
}
