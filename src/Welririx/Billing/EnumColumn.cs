using System;

namespace Welririx.Billing
{
    /// <summary>Reads an enum held in a text column by its name; an empty column gives the enum's default.</summary>
    internal static class EnumColumn
    {
        public static T Parse<T>(string value) where T : struct
        {
            T result;
            Enum.TryParse(value, out result);
            return result;
        }
    }
}
