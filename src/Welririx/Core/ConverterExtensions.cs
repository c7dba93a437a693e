namespace Welririx.Core
{
    /// <summary>The Converter's casts, written on the value: cell.Value.CastToInt().</summary>
    public static class ConverterExtensions
    {
        public static int CastToInt(this object value)
        {
            return Converter.CastToInt(value);
        }

        public static string CastToString(this object value)
        {
            return Converter.CastToString(value);
        }
    }
}
