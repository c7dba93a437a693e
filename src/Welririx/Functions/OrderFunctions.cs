namespace Welririx.Functions
{
    /// <summary>Marks a property in an order expression: x => x.PlanStartDate.Desc() orders by it, newest first.</summary>
    public static class OrderFunctions
    {
        public static object Desc(this object value)
        {
            return value;
        }
    }
}
