using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;

namespace Welririx.Core.Business
{
    /// <summary>
    /// The base of the component collections. Load reads the rows of the item's table that the
    /// caller's where selects, in the caller's order; the collection's own filter properties
    /// (set before Load) add "column = value" conditions. A load without a where or an order uses
    /// the last where and the order that SetOrderBy set. With MaxRecords a load reads that many
    /// rows; once auto paging is on, the rest follow a page at a time, each raising AfterPage.
    /// </summary>
    public abstract class BusinessCollection : IComponentCollection, IStateManager
    {
        private readonly Dictionary<string, object> m_Filters = new Dictionary<string, object>();
        private DBOperativeCollection m_Where;
        private DBOperativeCollection m_Order;
        private string m_LastSql;
        private List<Npgsql.NpgsqlParameter> m_LastParameters;
        private bool m_MorePages;

        /// <summary>The most rows a load reads; 0 is no limit.</summary>
        public int MaxRecords { get; set; }

        public bool AutoPage { get; set; }

        public event EventHandler<PagerEventArgs> AfterPage;

        protected abstract Type ItemType { get; }
        protected abstract IList Items { get; }

        protected internal string TableName
        {
            get { return ItemType.Name; }
        }

        public int Count
        {
            get { return Items.Count; }
        }

        /// <summary>A filter property's value.</summary>
        protected T GetFilter<T>([CallerMemberName] string column = null)
        {
            object value;
            return m_Filters.TryGetValue(column, out value) ? (T)value : BusinessComponent.NullValue<T>();
        }

        /// <summary>Sets a filter: Load then takes only the rows whose column has the value; a component key of 0 sets none.</summary>
        protected void SetFilter(object value, [CallerMemberName] string column = null)
        {
            if (BusinessComponent.IsNull(value) || (NullDefault.IntDefault.Equals(value) && DbSchema.ReferencedTable(TableName, column) != null))
                m_Filters.Remove(column);
            else
                m_Filters[column] = value;
        }

        /// <summary>Restricts the collection to the rows whose column has the value (a child collection's owner).</summary>
        internal void FilterBy(string column, object value)
        {
            m_Filters[column] = value;
        }

        public Result Load()
        {
            return Load(null, null, null);
        }

        public Result Load(DBOperativeCollection where)
        {
            return Load(null, where, null);
        }

        public Result Load(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection order, bool distinct, bool mapAll, MappingScope scope)
        {
            return Load(select, where, order);
        }

        public Result Load(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection order, CDBSchema schema)
        {
            return Load(select, where, order);
        }

        public virtual Result Load(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection order)
        {
            if (where != null)
                m_Where = where;
            SqlQuery query = new SqlQuery(TableName);
            DBOperativeCollection all = new DBOperativeCollection();
            foreach (KeyValuePair<string, object> filter in m_Filters)
                all.Add(new IDOperativeByCommonID(null, TableName + "." + filter.Key, ComparisonOperator.Equals, filter.Value));
            if (m_Where != null)
                all.AddRange(m_Where);
            // An order comes from the order given, else the orders among the selects, else SetOrderBy's.
            DBOperativeCollection selectOrder = select == null ? null
                : new DBOperativeCollection(select.OfType<IDOperativeByCommonID>().Where(o => o.IsOrder));
            if (order == null || order.Count == 0)
                order = selectOrder != null && selectOrder.Count > 0 ? selectOrder : m_Order;
            m_LastSql = query.SelectAll(all, order);
            m_LastParameters = query.Parameters;
            Items.Clear();
            int read = ReadPage(0);
            return read == 0 ? new Result(this, Result.NoDataFound, ResultSeverity.Info, null) : Result.Success;
        }

        /// <summary>Adds the rows of one page (all rows without MaxRecords) to the items; the number read.</summary>
        private int ReadPage(int offset)
        {
            string sql = m_LastSql + (MaxRecords > 0 ? " LIMIT " + (MaxRecords + 1) + " OFFSET " + offset : "");
            DataTable table = Database.Query(sql, m_LastParameters);
            m_MorePages = MaxRecords > 0 && table.Rows.Count > MaxRecords;
            HashSet<object> keys = new HashSet<object>(Items.Cast<BusinessComponent>().Select(i => (object)i.PrimaryKey));
            int read = 0;
            foreach (DataRow row in table.Rows)
            {
                if (MaxRecords > 0 && read == MaxRecords)
                    break;
                read++;
                if (!keys.Add(Convert.ToInt32(row[TableName + "Key"])))
                    continue;
                BusinessComponent item = (BusinessComponent)Activator.CreateInstance(ItemType);
                item.Fill(row);
                Items.Add(item);
            }
            return read;
        }

        /// <summary>Turns auto paging on and reads the pages that the last load left, each raising AfterPage.</summary>
        public void EnableAutoPage()
        {
            AutoPage = true;
            while (m_MorePages && m_LastSql != null)
            {
                ReadPage(Items.Count);
                if (AfterPage != null)
                    AfterPage(this, new PagerEventArgs(this));
            }
        }

        public void DisableAutoPage()
        {
            AutoPage = false;
        }

        /// <summary>Sets the order of the loads that give none: columns of the item's table, each with its direction.</summary>
        public Result SetOrderBy(string column, OrderByDirection direction)
        {
            m_Order = new DBOperativeCollection { new IDOperativeByCommonID(null, TableName + "." + column, direction) };
            return Result.Success;
        }

        public Result SetOrderBy(string column1, OrderByDirection direction1, string column2, OrderByDirection direction2)
        {
            SetOrderBy(column1, direction1);
            m_Order.Add(new IDOperativeByCommonID(null, TableName + "." + column2, direction2));
            return Result.Success;
        }

        /// <summary>Takes the items of another collection in place of its own, and the filters and where
        /// that loaded them, so that a later Load reads the same rows (an account's bonds, not all).</summary>
        public Result CopyFrom(IEnumerable items)
        {
            BusinessCollection source = items as BusinessCollection;
            if (source != null && source != this)
            {
                m_Filters.Clear();
                foreach (KeyValuePair<string, object> filter in source.m_Filters)
                    m_Filters[filter.Key] = filter.Value;
                m_Where = source.m_Where;
            }
            Items.Clear();
            foreach (object item in items)
                Items.Add(item);
            return Result.Success;
        }

        public void SetClean()
        {
            foreach (IStateManager item in Items)
                item.SetClean();
        }

        public Result Clear()
        {
            Items.Clear();
            return Result.Success;
        }

        public Security.SignedInUser UserInfo { get; set; }

        /// <summary>A collection has no key of its own.</summary>
        int IComponent.PrimaryKey
        {
            get { return NullDefault.IntDefault; }
            set { throw new InvalidOperationException("A collection has no key"); }
        }

        Result IComponent.LoadByKey()
        {
            return Load();
        }

        /// <summary>Writes every item.</summary>
        public Result Update()
        {
            Result result = Result.Success;
            foreach (IComponent item in Items)
                result += item.Update();
            return result;
        }

        public Result Save()
        {
            return Update();
        }

        /// <summary>Deletes every item's row.</summary>
        public Result Delete()
        {
            Result result = Result.Success;
            foreach (IComponent item in Items.Cast<IComponent>().ToList())
                result += item.Delete();
            Items.Clear();
            return result;
        }

        public object GetProperty(string path)
        {
            return BusinessComponent.PropertyPath(this, path);
        }

        public Result Load<T>(System.Linq.Expressions.Expression<Func<T, bool>> condition)
        {
            return Load(ExpressionOperatives.Where(condition));
        }

        public Result SetOrderBy<T>(params System.Linq.Expressions.Expression<Func<T, object>>[] properties)
        {
            m_Order = ExpressionOperatives.Order(properties);
            return Result.Success;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    /// <summary>A collection of one class of component, seen by callers through its interface.</summary>
    public abstract class BusinessCollection<TItem, TInterface> : BusinessCollection, IEnumerable<TInterface>
        where TItem : BusinessComponent, TInterface, new()
    {
        private readonly List<TItem> m_Items = new List<TItem>();

        protected override Type ItemType { get { return typeof(TItem); } }
        protected override IList Items { get { return m_Items; } }

        public TInterface this[int index]
        {
            get { return m_Items[index]; }
        }

        public void Add(TInterface item)
        {
            m_Items.Add((TItem)item);
        }

        public void Remove(TInterface item)
        {
            m_Items.Remove((TItem)item);
        }

        /// <summary>Orders the loaded items by the property that the expression names (x => x.Date, or
        /// x => x.Date.Desc() for the reverse order).</summary>
        public Result SetOrderBy(System.Linq.Expressions.Expression<Func<TInterface, object>> order)
        {
            System.Linq.Expressions.Expression body = order.Body;
            if (body is System.Linq.Expressions.UnaryExpression)
                body = ((System.Linq.Expressions.UnaryExpression)body).Operand;
            System.Linq.Expressions.MethodCallExpression call = body as System.Linq.Expressions.MethodCallExpression;
            bool descending = call != null && call.Method.Name == "Desc";
            if (call != null)
                body = call.Arguments[0];
            if (body is System.Linq.Expressions.UnaryExpression)
                body = ((System.Linq.Expressions.UnaryExpression)body).Operand;
            Func<TInterface, object> key = System.Linq.Expressions.Expression.Lambda<Func<TInterface, object>>(
                System.Linq.Expressions.Expression.Convert(body, typeof(object)), order.Parameters).Compile();
            List<TItem> sorted = (descending ? m_Items.OrderByDescending(i => key(i)) : m_Items.OrderBy(i => key(i))).ToList();
            m_Items.Clear();
            m_Items.AddRange(sorted);
            return Result.Success;
        }

        public new IEnumerator<TInterface> GetEnumerator()
        {
            return m_Items.Cast<TInterface>().GetEnumerator();
        }
    }
}
