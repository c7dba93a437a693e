using System;
using System.Collections;
using System.Linq.Expressions;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;

namespace Welririx.Core.Business
{
    /// <summary>A collection of components of one kind, loaded with a where and an order.</summary>
    public interface IComponentCollection : IComponent, IEnumerable
    {
        int Count { get; }

        int MaxRecords { get; set; }

        bool AutoPage { get; set; }

        event EventHandler<PagerEventArgs> AfterPage;

        Result Load(DBOperativeCollection where);

        Result Load(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection order);

        Result Load(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection order, bool distinct, bool mapAll, MappingScope scope);

        Result Load(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection order, CDBSchema schema);

        void EnableAutoPage();

        void DisableAutoPage();

        Result SetOrderBy(string column, OrderByDirection direction);

        Result SetOrderBy(string column1, OrderByDirection direction1, string column2, OrderByDirection direction2);

        /// <summary>Orders by the properties the expressions name; OrderBy.Desc(...) or .Desc() makes one descending.</summary>
        Result SetOrderBy<T>(params Expression<Func<T, object>>[] properties);

        Result CopyFrom(IEnumerable items);
    }
}
