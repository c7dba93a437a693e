using System.Collections;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
    /// <summary>A collection of components of one kind, loaded with a where and an order.</summary>
    public interface IComponentCollection : IEnumerable
    {
        int Count { get; }

        /// <summary>Loads the rows that the collection's filter properties select.</summary>
        Result Load();

        Result Load(DBOperativeCollection where);

        Result Load(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection order);

        Result Load(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection order, bool distinct, bool mapAll, MappingScope scope);

        Result Clear();
    }
}
