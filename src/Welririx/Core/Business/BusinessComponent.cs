using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Npgsql;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
    /// <summary>
    /// The base of the business components. A component is one row of the table named as its
    /// class; each property is the column of its name, its key column is &lt;Name&gt;Key. A
    /// property that holds another component keeps that component's key in its column and loads
    /// it on first use, and its key (as it is then) is written back by Update; a child collection
    /// loads the rows whose column points at this one.
    /// </summary>
    public abstract class BusinessComponent : IComponent, IStateManager
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, object> m_Loaded = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The table of the component: its class name.</summary>
        protected internal virtual string TableName
        {
            get { return GetType().Name; }
        }

        protected string KeyColumn
        {
            get { return TableName + "Key"; }
        }

        public Welririx.Core.Security.SignedInUser UserInfo { get; set; }

        public int PrimaryKey
        {
            get { return Get<int>(KeyColumn); }
            set { Set(value, KeyColumn); }
        }

        #region Values

        /// <summary>A column's value; a null column gives the type's NullDefault.</summary>
        protected T Get<T>([CallerMemberName] string column = null)
        {
            object value;
            if (!m_Values.TryGetValue(column, out value) || value == null || value is DBNull)
                return NullValue<T>();
            if (value is T)
                return (T)value;
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, type);
        }

        internal static T NullValue<T>()
        {
            object value = null;
            if (typeof(T) == typeof(string)) value = NullDefault.StringDefault;
            else if (typeof(T) == typeof(int)) value = NullDefault.IntDefault;
            else if (typeof(T) == typeof(long)) value = NullDefault.LongDefault;
            else if (typeof(T) == typeof(decimal)) value = NullDefault.DecimalDefault;
            else if (typeof(T) == typeof(double)) value = NullDefault.DoubleDefault;
            else if (typeof(T) == typeof(DateTime)) value = NullDefault.DateTimeDefault;
            return value == null ? default(T) : (T)value;
        }

        /// <summary>Sets a column's value; null and the date default stand for null, a number is kept (0 too).</summary>
        protected void Set(object value, [CallerMemberName] string column = null)
        {
            m_Values[column] = IsNull(value) ? null : value;
            m_Loaded.Remove(column);
            IsDirty = true;
        }

        internal static object NullValueOf(Type type)
        {
            return typeof(BusinessComponent).GetMethod("NullValue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .MakeGenericMethod(type).Invoke(null, null);
        }

        /// <summary>Whether a value is one that a column holds as NULL: null, or the date default.</summary>
        internal static bool IsNull(object value)
        {
            return value == null || (value is DateTime && (DateTime)value == NullDefault.DateTimeDefault);
        }

        /// <summary>Whether a number that a property gave is not set: it reads a column of the table that
        /// holds no value (NULL, or no row loaded), so it shows empty where a stored 0 shows.</summary>
        internal bool IsUnset(string property, object value)
        {
            string column = property == "PrimaryKey" ? KeyColumn : property;
            return (value is int || value is long || value is decimal || value is double)
                && ColumnValue(column) == null && DbSchema.HasColumn(TableName, column);
        }

        /// <summary>The component whose key a column holds, loaded on first use; a key set on it
        /// since (Account.AccountKey = key) makes it the component of that key.</summary>
        protected T Ref<T>([CallerMemberName] string column = null) where T : BusinessComponent, new()
        {
            object loaded;
            if (m_Loaded.TryGetValue(column, out loaded))
            {
                T held = (T)loaded;
                if (held.IsDirty && held.PrimaryKey > 1 && held.PrimaryKey != Get<int>(column))
                {
                    m_Values[column] = held.PrimaryKey;
                    held.LoadByKey();
                }
                return held;
            }
            T component = new T();
            int key = Get<int>(column);
            if (key != NullDefault.IntDefault)
            {
                component.PrimaryKey = key;
                component.LoadByKey();
            }
            m_Loaded[column] = component;
            return component;
        }

        /// <summary>Puts a component into a column by its key.</summary>
        protected void SetRef(IComponent value, [CallerMemberName] string column = null)
        {
            Set(value != null && value.PrimaryKey != NullDefault.IntDefault ? (object)value.PrimaryKey : null, column);
            if (value != null)
                m_Loaded[column] = value;
        }

        /// <summary>The child rows whose ownerColumn points at this component, loaded on first use.</summary>
        protected T Children<T>(string ownerColumn, [CallerMemberName] string name = null) where T : BusinessCollection, new()
        {
            object loaded;
            if (m_Loaded.TryGetValue("*" + name, out loaded))
                return (T)loaded;
            T children = new T();
            if (PrimaryKey != NullDefault.IntDefault)
            {
                children.FilterBy(ownerColumn, PrimaryKey);
                children.Load();
            }
            m_Loaded["*" + name] = children;
            return children;
        }

        /// <summary>Whether a value was set since the component was loaded or written.</summary>
        public bool IsDirty { get; private set; }

        public void SetClean()
        {
            IsDirty = false;
        }

        /// <summary>Forgets the loaded components and children, so they load again on next use.</summary>
        public void SetDirty()
        {
            m_Loaded.Clear();
        }

        /// <summary>The value of a column of the row, whether or not a property shows it.</summary>
        internal object ColumnValue(string column)
        {
            object value;
            return m_Values.TryGetValue(column, out value) ? value : null;
        }

        internal void Fill(DataRow row)
        {
            m_Values.Clear();
            m_Loaded.Clear();
            foreach (DataColumn column in row.Table.Columns)
                m_Values[column.ColumnName] = row[column] is DBNull ? null : row[column];
            IsDirty = false;
        }

        #endregion

        #region Database

        public virtual Result LoadByKey()
        {
            int key = PrimaryKey;
            DataTable table = Database.Query("SELECT * FROM " + TableName + " WHERE " + KeyColumn + " = @key",
                new[] { new NpgsqlParameter("@key", key) });
            if (table.Rows.Count == 0)
                return new Result(this, Result.NoDataFound, ResultSeverity.Info, TableName + " " + key + " not found");
            Fill(table.Rows[0]);
            return Result.Success;
        }

        public virtual Result Load()
        {
            return LoadByKey();
        }

        /// <summary>Loads the first row that the condition selects.</summary>
        public Result Load<T>(System.Linq.Expressions.Expression<Func<T, bool>> condition)
        {
            SqlQuery query = new SqlQuery(TableName);
            DataTable table = query.Run(query.SelectAll(ExpressionOperatives.Where(condition), null) + " LIMIT 1");
            if (table.Rows.Count == 0)
                return new Result(this, Result.NoDataFound, ResultSeverity.Info, TableName + " not found");
            Fill(table.Rows[0]);
            return Result.Success;
        }

        public object GetProperty(string path)
        {
            return PropertyPath(this, path);
        }

        /// <summary>The value of a property path of an object ("Address.Street").</summary>
        internal static object PropertyPath(object target, string path)
        {
            foreach (string step in path.Split('.'))
            {
                if (target == null)
                    return null;
                bool found;
                target = PropertyValue(target, step, out found);
            }
            return target;
        }

        /// <summary>The value of a property of an object, found on its class or on one of its
        /// interfaces; found says whether it has one of that name.</summary>
        internal static object PropertyValue(object target, string name, out bool found)
        {
            System.Reflection.PropertyInfo property = target.GetType().GetProperty(name)
                ?? target.GetType().GetInterfaces().Select(i => i.GetProperty(name)).FirstOrDefault(p => p != null);
            found = property != null;
            return found ? property.GetValue(target) : null;
        }

        /// <summary>The columns of the table that the component holds values for.</summary>
        private List<string> ValueColumns()
        {
            return DbSchema.Columns(TableName).Where(c => m_Values.ContainsKey(c) && !string.Equals(c, KeyColumn, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        public virtual Result Update()
        {
            foreach (KeyValuePair<string, object> loaded in m_Loaded.ToList())
                if (loaded.Value is IComponent && !loaded.Key.StartsWith("*"))
                {
                    int key = ((IComponent)loaded.Value).PrimaryKey;
                    m_Values[loaded.Key] = key == NullDefault.IntDefault ? null : (object)key;
                }
            List<string> columns = ValueColumns();
            List<NpgsqlParameter> parameters = columns.Select((c, i) => new NpgsqlParameter("@v" + i, m_Values[c] ?? DBNull.Value)).ToList();
            if (PrimaryKey == NullDefault.IntDefault)
            {
                string sql = "INSERT INTO " + TableName + (columns.Count == 0 ? " DEFAULT VALUES" :
                    " (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", parameters.Select(p => p.ParameterName)) + ")")
                    + " RETURNING " + KeyColumn;
                PrimaryKey = Convert.ToInt32(Database.Query(sql, parameters).Rows[0][0]);
            }
            else if (columns.Count > 0)
            {
                parameters.Add(new NpgsqlParameter("@key", PrimaryKey));
                Database.Query("UPDATE " + TableName + " SET " + string.Join(", ", columns.Select((c, i) => c + " = @v" + i))
                    + " WHERE " + KeyColumn + " = @key", parameters);
            }
            IsDirty = false;
            return Result.Success;
        }

        public Result Save()
        {
            return Update();
        }

        public virtual Result Delete()
        {
            Database.Query("DELETE FROM " + TableName + " WHERE " + KeyColumn + " = @key", new[] { new NpgsqlParameter("@key", PrimaryKey) });
            return Clear();
        }

        public Result Clear()
        {
            m_Values.Clear();
            m_Loaded.Clear();
            return Result.Success;
        }

        /// <summary>Starts a transaction that the component's writes join until it is committed or rolled back.</summary>
        public Result BeginTransaction(string name)
        {
            Database.BeginTransaction();
            return Result.Success;
        }

        public Result CommitTransaction(string name)
        {
            Database.EndTransaction(true);
            return Result.Success;
        }

        public Result RollBackTransaction(string name)
        {
            Database.EndTransaction(false);
            return Result.Success;
        }

        #endregion
    }
}
