using System;

namespace Welririx.Core.Business
{
    /// <summary>The values that stand for "no value" in components and controls; a number's is 0, so
    /// counters and totals start at it (BusinessComponent.IsUnset tells a number that is not set).</summary>
    public static class NullDefault
    {
        public const string StringDefault = "";
        public const bool BoolDefault = false;
        public const int IntDefault = 0;
        public const long LongDefault = 0;
        public const decimal DecimalDefault = 0m;
        public const double DoubleDefault = 0.0;
        public static readonly DateTime DateTimeDefault = DateTime.MinValue;
    }
}
