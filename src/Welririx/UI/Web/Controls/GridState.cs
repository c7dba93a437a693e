using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
    /// <summary>
    /// The model of a grid, kept with its applet's state across requests: its columns, the rows
    /// bound to it (a DataTable whose columns are named by the grid columns' IDs) and the rows
    /// the user selected.
    /// </summary>
    public class GridState
    {
        /// <summary>A grid column as the state knows it.</summary>
        public class GridColumnInfo
        {
            public string ID { get; set; }
            public string Bind { get; set; }
        }

        public class GridCell
        {
            public GridColumnInfo Column { get; internal set; }
            public object Value { get; internal set; }
        }

        public class GridRow
        {
            private readonly List<GridCell> m_Cells;
            public int Index { get; private set; }

            internal GridRow(GridState state, int index)
            {
                Index = index;
                DataRow row = state.Table.Rows[index];
                m_Cells = state.Columns.Select(c => new GridCell
                {
                    Column = c,
                    Value = row.Table.Columns.Contains(c.ID) && !(row[c.ID] is DBNull) ? row[c.ID] : null
                }).ToList();
            }

            public CellCollection Cells
            {
                get { return new CellCollection(m_Cells); }
            }
        }

        /// <summary>The cells of a row, found by their column's ID or bind.</summary>
        public class CellCollection : IEnumerable<GridCell>
        {
            private readonly List<GridCell> m_Cells;

            internal CellCollection(List<GridCell> cells)
            {
                m_Cells = cells;
            }

            public GridCell this[int index]
            {
                get { return m_Cells[index]; }
            }

            public GridCell this[string idOrBind]
            {
                get
                {
                    return m_Cells.FirstOrDefault(c => string.Equals(c.Column.ID, idOrBind, StringComparison.OrdinalIgnoreCase))
                        ?? m_Cells.FirstOrDefault(c => string.Equals(c.Column.Bind, idOrBind, StringComparison.OrdinalIgnoreCase));
                }
            }

            /// <summary>The cell of the column bound to a property of that name ("AccountTradeWasteKey").</summary>
            public GridCell GetByInternalColumnID(string name)
            {
                return m_Cells.FirstOrDefault(c => c.Column.Bind != null
                    && string.Equals(c.Column.Bind.Substring(c.Column.Bind.LastIndexOf('.') + 1), name, StringComparison.OrdinalIgnoreCase));
            }

            public IEnumerator<GridCell> GetEnumerator() { return m_Cells.GetEnumerator(); }
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }

        private readonly List<int> m_Selected = new List<int>();

        /// <summary>The keys of the rows that the user deleted from the grid.</summary>
        public List<object> DeletedKeys { get; private set; }

        public GridState()
        {
            Columns = new List<GridColumnInfo>();
            DeletedKeys = new List<object>();
            Table = new DataTable();
        }

        public List<GridColumnInfo> Columns { get; private set; }

        /// <summary>The ID of the column that holds each row's key.</summary>
        public string KeyColumn { get; set; }

        public GridColumnInfo PrimaryColumn
        {
            get { return Columns.FirstOrDefault(c => c.ID == KeyColumn); }
        }

        /// <summary>The rows bound to the grid.</summary>
        public DataTable Table { get; private set; }

        /// <summary>The rows as a view (its Table is the rows' table).</summary>
        public DataView Data
        {
            get { return Table.DefaultView; }
        }

        public List<GridRow> Rows
        {
            get { return Enumerable.Range(0, Table.Rows.Count).Select(i => new GridRow(this, i)).ToList(); }
        }

        public List<GridRow> SelectedRows
        {
            get { return m_Selected.Where(i => i < Table.Rows.Count).Select(i => new GridRow(this, i)).ToList(); }
        }

        /// <summary>The key of the first selected row, or null.</summary>
        public object SelectedKey
        {
            get
            {
                GridRow row = SelectedRows.FirstOrDefault();
                GridCell cell = row == null || KeyColumn == null ? null : row.Cells[KeyColumn];
                return cell == null ? null : cell.Value;
            }
        }

        /// <summary>The selected rows by their key: each key column value with its row's index.</summary>
        public System.Collections.Hashtable GetSelectedList()
        {
            System.Collections.Hashtable list = new System.Collections.Hashtable();
            foreach (GridRow row in SelectedRows)
            {
                GridCell cell = KeyColumn == null ? null : row.Cells[KeyColumn];
                if (cell != null && cell.Value != null)
                    list[cell.Value] = row.Index;
            }
            return list;
        }

        private readonly List<int> m_Updated = new List<int>();

        /// <summary>The rows whose editable cells the user changed on the last postback.</summary>
        public List<GridRow> UpdatedRows
        {
            get { return m_Updated.Where(i => i < Table.Rows.Count).Select(i => new GridRow(this, i)).ToList(); }
        }

        /// <summary>Puts a value the user typed into a cell, converted to its column's type; the row counts as updated.</summary>
        internal void UpdateCell(int row, string columnID, string text)
        {
            DataColumn column = Table.Columns[columnID];
            object value = text.Trim().Length == 0 ? (object)DBNull.Value
                : column.DataType == typeof(string) || column.DataType == typeof(object) ? text
                : Convert.ChangeType(text, column.DataType, System.Globalization.CultureInfo.CurrentCulture);
            Table.Rows[row][column] = value;
            if (!m_Updated.Contains(row))
                m_Updated.Add(row);
        }

        internal void ClearUpdated()
        {
            m_Updated.Clear();
        }

        public void Select(IEnumerable<int> rows)
        {
            m_Selected.Clear();
            m_Selected.AddRange(rows);
        }

        public bool IsSelected(int row)
        {
            return m_Selected.Contains(row);
        }

        private System.Collections.IEnumerable m_Source;

        /// <summary>Replaces the rows with the table's; its columns are matched by the grid columns' IDs.</summary>
        public Result AddData(DataTable data)
        {
            return AddData(data, false);
        }

        /// <summary>Binds a table's rows; with append they are added after the rows already there.</summary>
        public Result AddData(DataTable data, bool append)
        {
            m_Source = null;
            if (!append || data == null || Table.Columns.Count == 0)
                Table = data ?? new DataTable();
            else
                Table.Merge(data, false, MissingSchemaAction.Add);
            m_Selected.Clear();
            m_Updated.Clear();
            return Result.Success;
        }

        /// <summary>Binds the components of a collection: each column shows the property its Bind names
        /// ("Bill.BillType.BillType" is the bill's BillType's BillType).</summary>
        public Result AddData(System.Collections.IEnumerable components)
        {
            return AddData(components, true, true);
        }

        public Result AddData(System.Collections.IEnumerable components, bool append, bool clear)
        {
            DataTable table = new DataTable();
            foreach (GridColumnInfo column in Columns)
                table.Columns.Add(column.ID, typeof(object));
            foreach (object component in components)
                table.Rows.Add(Columns.Select(c => PropertyPath(component, c.Bind) ?? DBNull.Value).ToArray());
            Result result = AddData(table, append && !clear);
            m_Source = components;
            return result;
        }

        /// <summary>Whether the rows are a table that a rule filled in itself, not a collection's components.</summary>
        internal bool FilledFromTable
        {
            get { return m_Source == null && Table.Columns.Count > 0; }
        }

        /// <summary>The value a property path names from its component ("Account.Address.Street"); a
        /// step that no property names is the component's column of that name.</summary>
        internal static object PropertyPath(object component, string bind)
        {
            if (string.IsNullOrEmpty(bind))
                return null;
            string[] steps = bind.Split('.');
            object value = component;
            for (int i = 1; i < steps.Length && value != null; i++)
            {
                bool found;
                object next = Core.Business.BusinessComponent.PropertyValue(value, steps[i], out found);
                if (found)
                    value = value is Core.Business.BusinessComponent && ((Core.Business.BusinessComponent)value).IsUnset(steps[i], next) ? null : next;
                else
                    value = value is Core.Business.BusinessComponent ? ((Core.Business.BusinessComponent)value).ColumnValue(steps[i]) : null;
            }
            return value;
        }

        /// <summary>Empties the rows and the selection.</summary>
        public Result ClearData()
        {
            return AddData((DataTable)null);
        }

        /// <summary>Empties the rows and the selection.</summary>
        public void Refresh()
        {
            AddData((DataTable)null);
        }

        /// <summary>Binds again the collection the grid shows, loading it anew first when asked.</summary>
        public Result Refresh(bool reload)
        {
            Result result = Result.Success;
            Core.Business.IComponentCollection collection = m_Source as Core.Business.IComponentCollection;
            if (reload && collection != null)
                result += collection.Load();
            if (m_Source != null)
                result += AddData(m_Source);
            return result;
        }
    }
}
