using System;
using System.Globalization;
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

        public static decimal ConvertToDecimal(object value)
        {
            if (IsEmpty(value))
                return NullDefault.DecimalDefault;
            if (value is string)
                return decimal.Parse(((string)value).Trim(), NumberStyles.Any, CultureInfo.CurrentCulture);
            return Convert.ToDecimal(value, CultureInfo.CurrentCulture);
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
