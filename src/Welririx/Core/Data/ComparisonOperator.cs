namespace Welririx.Core.Data
{
    /// <summary>How a column is compared with a value in a where operative.</summary>
    public enum ComparisonOperator
    {
        Equals,
        Equal = Equals,
        EqualsTo = Equals,
        NotEquals,
        NotEqual = NotEquals,
        Like,
        FullLike,
        Contains,
        StartsWith,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual,
        In
    }

    /// <summary>How an operative joins the one before it.</summary>
    public enum Concatinator
    {
        None,
        And,
        AND = And,
        Or,
        OR = Or
    }

    public enum OrderByDirection
    {
        Ascending,
        Descending
    }
}
