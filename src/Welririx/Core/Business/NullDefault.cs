using System;

namespace Welririx.Core.Business
{
    /// <summary>The values that stand for "no value" in components and controls.</summary>
    public static class NullDefault
    {
        public const string StringDefault = "";
        public const bool BoolDefault = false;
        public const int IntDefault = int.MinValue;
        public const long LongDefault = long.MinValue;
        public const decimal DecimalDefault = decimal.MinValue;
        public const double DoubleDefault = double.MinValue;
        public static readonly DateTime DateTimeDefault = DateTime.MinValue;
    }
}
