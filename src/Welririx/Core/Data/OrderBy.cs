namespace Welririx.Core.Data
{
    /// <summary>Marks a property as descending in an order expression: OrderBy.Desc(x.Date) or x.Date.Desc().</summary>
    public static class OrderBy
    {
        public static object Desc(this object value)
        {
            return value;
        }
    }
}
