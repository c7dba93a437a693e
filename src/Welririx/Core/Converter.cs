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
            return CastToNumber(value, double.Parse);
        }

        /// <summary>The value as an int: 0 when it is empty.</summary>
        public static int ConvertToInt32(object value)
        {
            return CastToInt(value);
        }

        public static decimal ConvertToDecimal(object value)
        {
            return CastToNumber(value, decimal.Parse);
        }

        /// <summary>"Y", "Yes", "True" and "1" are true, anything else false.</summary>
        public static bool StringToBoolean(string value)
        {
            string text = (value ?? "").Trim();
            return new[] { "Y", "YES", "TRUE", "1" }.Contains(text.ToUpperInvariant());
        }

        public static int CastToInt(object value)
        {
            return CastToNumber(value, int.Parse);
        }

        /// <summary>The value as a number: text parsed in the current culture, 0 (the number's NullDefault) when it is empty.</summary>
        private static T CastToNumber<T>(object value, Func<string, NumberStyles, IFormatProvider, T> parse)
        {
            if (IsEmpty(value))
                return default(T);
            if (value is string)
                return parse(((string)value).Trim(), NumberStyles.Any, CultureInfo.CurrentCulture);
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.CurrentCulture);
        }
    }
}
