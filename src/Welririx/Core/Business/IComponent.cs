namespace Welririx.Core.Business
{
    /// <summary>A business component: one row of the table of its name, found by its key.</summary>
    public interface IComponent
    {
        /// <summary>The value of the component's key column.</summary>
        int PrimaryKey { get; set; }

        /// <summary>The user the component works for.</summary>
        Welririx.Core.Security.SignedInUser UserInfo { get; set; }

        /// <summary>Loads the row of the key.</summary>
        Result LoadByKey();

        Result Load();

        /// <summary>Writes the component: a new row when it has no key yet, else its row.</summary>
        Result Update();

        Result Save();

        Result Delete();

        /// <summary>Empties every value, the key too.</summary>
        Result Clear();

        /// <summary>The value of a property path ("Address.Street").</summary>
        object GetProperty(string path);

        /// <summary>Loads the row that the condition selects.</summary>
        Result Load<T>(System.Linq.Expressions.Expression<System.Func<T, bool>> condition);
    }
}
