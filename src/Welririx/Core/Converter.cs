using System;
using System.Globalization;
using System.Linq;
using Welririx.Core.Business;

namespace Welririx.Core
{
    /// <summary>Casts loosely typed values (control values, data cells) to the types the code works with.</summary>
    public static class Converter
    {
        private static bool IsEmpty(object value)
        {
            return value == null || value is DBNull || (value is string && ((string)value).Trim().Length == 0);
        }

        public static string CastToString(object value)
        {
            if (value == null || value is DBNull)
                return NullDefault.StringDefault;
            if (value is DateTime)
                return ((DateTime)value).ToString("d", CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        public static double CastToDouble(object value)
        {
            if (IsEmpty(value))
                return NullDefault.DoubleDefault;
            if (value is string)
                return double.Parse(((string)value).Trim(), NumberStyles.Any, CultureInfo.CurrentCulture);
            return Convert.ToDouble(value, CultureInfo.CurrentCulture);
        }

        /// <summary>The value as an int: 0 when it is empty.</summary>
        public static int ConvertToInt32(object value)
        {
            return IsEmpty(value) ? 0 : CastToInt(value);
        }

        public static decimal ConvertToDecimal(object value)
        {
            if (IsEmpty(value))
                return 0m;
            if (value is string)
                return decimal.Parse(((string)value).Trim(), NumberStyles.Any, CultureInfo.CurrentCulture);
            return Convert.ToDecimal(value, CultureInfo.CurrentCulture);
        }

        /// <summary>"Y", "Yes", "True" and "1" are true, anything else false.</summary>
        public static bool StringToBoolean(string value)
        {
            string text = (value ?? "").Trim();
            return new[] { "Y", "YES", "TRUE", "1" }.Contains(text.ToUpperInvariant());
        }

        public static int CastToInt(object value)
        {
            if (IsEmpty(value))
                return NullDefault.IntDefault;
            if (value is string)
                return int.Parse(((string)value).Trim(), NumberStyles.Any, CultureInfo.CurrentCulture);
            return Convert.ToInt32(value, CultureInfo.CurrentCulture);
        }
    }
}
