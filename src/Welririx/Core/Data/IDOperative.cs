namespace Welririx.Core.Data
{
    /// <summary>One piece of a query: a where condition, a selected column or an order.</summary>
    public abstract class IDOperative
    {
        /// <summary>How this operative joins the one before it in a where clause.</summary>
        public Concatinator Concatinator = Concatinator.And;

        /// <summary>Writes this operative as SQL, adding its joins and parameters to the query.</summary>
        internal abstract string ToSql(SqlQuery query);
    }
}
