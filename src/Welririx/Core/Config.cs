using System.Globalization;

namespace Welririx.Core
{
    /// <summary>The settings of the signed-in user's session.</summary>
    public static class Config
    {
        /// <summary>The user's date and time formats.</summary>
        public static DateTimeFormatInfo CultureInfo
        {
            get { return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat; }
        }
    }
}
