namespace Welririx.Core.Business
{
    /// <summary>A business component: one row of the table of its name, found by its key.</summary>
    public interface IComponent
    {
        /// <summary>The value of the component's key column.</summary>
        int PrimaryKey { get; set; }
    }
}
