using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
    /// <summary>
    /// The base of the component collections. Load reads the rows of the item's table that the
    /// caller's where selects, in the caller's order; the collection's own filter properties
    /// (set before Load) add "column = value" conditions.
    /// </summary>
    public abstract class BusinessCollection : IComponentCollection
    {
        private readonly Dictionary<string, object> m_Filters = new Dictionary<string, object>();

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

        /// <summary>Sets a filter: Load then takes only the rows whose column has the value.</summary>
        protected void SetFilter(object value, [CallerMemberName] string column = null)
        {
            if (BusinessComponent.IsNullDefault(value))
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

        /// <summary>Load as the applets call it: the rows once each, replacing the items when clear is
        /// set, else added after them; a component always reads all its fields, whatever the scope.</summary>
        public Result Load(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection order, bool distinct, bool clear, Data.Mapping.MappingScope scope)
        {
            List<object> kept = clear ? new List<object>() : Items.Cast<object>().ToList();
            Result result = Load(select, where, order);
            for (int i = 0; i < kept.Count; i++)
                Items.Insert(i, kept[i]);
            return result;
        }

        public virtual Result Load(DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection order)
        {
            SqlQuery query = new SqlQuery(TableName);
            DBOperativeCollection all = new DBOperativeCollection();
            foreach (KeyValuePair<string, object> filter in m_Filters)
                all.Add(new IDOperativeByCommonID(null, TableName + "." + filter.Key, ComparisonOperator.Equals, filter.Value));
            if (where != null)
                all.AddRange(where);
            string sql = query.SelectAll(all, order);
            DataTable table = query.Run(sql);
            Items.Clear();
            HashSet<object> keys = new HashSet<object>();
            foreach (DataRow row in table.Rows)
            {
                if (!keys.Add(row[TableName + "Key"]))
                    continue;
                BusinessComponent item = (BusinessComponent)Activator.CreateInstance(ItemType);
                item.Fill(row);
                Items.Add(item);
            }
            return table.Rows.Count == 0 ? new Result(this, Result.NoDataFound, ResultSeverity.Info, null) : Result.Success;
        }

        public Result Clear()
        {
            Items.Clear();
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

        public new IEnumerator<TInterface> GetEnumerator()
        {
            return m_Items.Cast<TInterface>().GetEnumerator();
        }
    }
}
