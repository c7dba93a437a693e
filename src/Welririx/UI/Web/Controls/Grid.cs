/*
 * Renders a table from a GridState model that the page keeps under the grid's ID, with columns
 * defined by GridColumn child controls. Rendering writes a header row and the data rows, sorted by
 * SortColumn when the table has that column. Rows can carry selection checkboxes, editable inputs,
 * zoom links, delete links, and an Add link after them. On postback, LoadPostData records the
 * ticked rows and changed cells in the state. Then RaisePostBackEvent raises the update, add,
 * delete or zoom rule, or calls the zoom applet. The column list and key column are copied into
 * the state whenever it is loaded or replaced.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.UI.Web.Controls
{
    /// <summary>How a grid updates in the browser.</summary>
    public enum GridRenderMode
    {
        Normal,
        Ajax
    }

    /// <summary>
    /// A table of rows bound by the columns' IDs, shown in the order of SortColumn when it has one.
    /// Its model (GridState) is kept with the applet's state; with MultiSelect the user ticks rows,
    /// and a zoom cell raises its rule (without MultiSelect, its row becomes the selected one).
    /// </summary>
    [ParseChildren(true, "Columns")]
    public class Grid : System.Web.UI.WebControls.WebControl, IValueControl, IPostBackDataHandler, IPostBackEventHandler
    {
        private GridState m_State;

        public Grid() : base(HtmlTextWriterTag.Table) { }

        /// <summary>The columns of the grid: they are its child controls.</summary>
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        public ChildControlCollection<GridColumn> Columns
        {
            get { return new ChildControlCollection<GridColumn>(this); }
        }

        private List<GridColumn> m_Columns
        {
            // Recomputed on each call from the child controls, so columns added at run time are
            // seen. Children of other types are ignored.
            get { return Controls.OfType<GridColumn>().ToList(); }
        }

        /// <summary>The ID of the column that holds each row's key.</summary>
        public string KeyColumn { get; set; }

        public bool MultiSelect { get; set; }

        /// <summary>With a rule, each row has a Delete link: the row's key goes into DeletedKeys and to the rule.</summary>
        public string DeleteRuleId { get; set; }

        /// <summary>With a rule, the grid has an Add link under its rows that raises it.</summary>
        public string AddRuleId { get; set; }

        /// <summary>The rule raised when the user changes an editable cell.</summary>
        public string UpdateRuleId { get; set; }

        /// <summary>The grid's model, as the applet last left it.</summary>
        public GridState State
        {
            get
            {
                if (m_State == null)
                {
                    Page page = Page as Page;
                    // The state is fetched once per request. A missing or non-GridState kept value
                    // gives an empty model. SyncColumns then overwrites the state's columns with
                    // the current child controls.
                    m_State = (page != null ? page.KeptValue(ID) as GridState : null) ?? new GridState();
                    SyncColumns();
                }
                return m_State;
            }
        }

        private void SyncColumns()
        {
            m_State.Columns.Clear();
            // With UseBindForId, a state column's ID is its bind path. Otherwise it is the
            // control's ID.
            m_State.Columns.AddRange(m_Columns.Select(c => new GridState.GridColumnInfo { ID = UseBindForId ? c.Bind : c.ID, Bind = c.Bind }));
            m_State.KeyColumn = KeyColumn;
        }

        public object Value
        {
            get { return State; }
            set
            {
                // A null or non-GridState value gives an empty model, and columns are resynced
                // either way.
                m_State = value as GridState ?? new GridState();
                SyncColumns();
            }
        }

        /// <summary>Binds the rows of a table whose columns are named by the grid columns' IDs.</summary>
        public Result AddData(DataTable data)
        {
            // Going through State loads the kept model and syncs columns before any rows are
            // bound.
            return State.AddData(data);
        }

        public Result AddData(DataTable data, bool append)
        {
            return State.AddData(data, append);
        }

        /// <summary>Binds the components of a collection by the columns' binds.</summary>
        public Result AddData(System.Collections.IEnumerable components)
        {
            return State.AddData(components);
        }

        public string SortColumn
        {
            get { return (string)ViewState["SortColumn"]; }
            set { ViewState["SortColumn"] = value; }
        }

        public string Title
        {
            get { return (string)ViewState["Title"]; }
            set { ViewState["Title"] = value; }
        }

        public string TitleContainerId { get; set; }
        /// <summary>The CompList ID of the collection the grid lists.</summary>
        public string Bind { get; set; }
        public bool UseBindForId { get; set; }
        public string Top { get; set; }
        public int MaxRows { get; set; }
        public int RefreshRate { get; set; }
        public bool CanPage { get; set; }
        public bool CanSort { get; set; }
        public bool CanGrow { get; set; }
        public bool DisabledCanEdit { get; set; }
        public bool FollowsRightEdge { get; set; }
        public bool FollowsBottomEdge { get; set; }
        public string EmptyMessage { get; set; }
        public string ForeignKeySource { get; set; }
        public string ForeignKeyDestination { get; set; }
        public GridRenderMode RenderMode { get; set; }
        public long AddAccessID { get; set; }
        public long EditAccessID { get; set; }
        public long DeleteAccessID { get; set; }

        public bool SortAscending
        {
            // Only a stored false counts as descending, so an unset value sorts ascending.
            get { return !false.Equals(ViewState["SortAscending"]); }
            set { ViewState["SortAscending"] = value; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // No element is named plain UniqueID, because checkbox and input names carry suffixes.
            // Registering makes ASP.NET still call LoadPostData, so ticks and edits reach the
            // state.
            if (MultiSelect || m_Columns.Any(c => c.CanUpdate))
                Page.RegisterRequiresPostBack(this);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // HideAlways columns get no header or cell, but LoadPostData still considers them.
            List<GridColumn> shown = m_Columns.Where(c => !c.HideAlways).ToList();
            if (!string.IsNullOrEmpty(Title))
                writer.Write("<caption>" + HttpUtility.HtmlEncode(Title) + "</caption>");
            writer.Write("<tr>" + (MultiSelect ? "<th></th>" : ""));
            foreach (GridColumn column in shown)
                writer.Write("<th" + (column.Width.IsEmpty ? "" : " style=\"width:" + column.Width + "\"") + ">" + HttpUtility.HtmlEncode(column.DisplayName ?? column.Caption ?? column.ID) + "</th>");
            writer.Write("</tr>");
            DataTable data = State.Table;
            // The colspan is the count of shown columns, at least 1.
            if (data.Rows.Count == 0 && !string.IsNullOrEmpty(EmptyMessage))
                writer.Write("<tr><td colspan=\"" + Math.Max(1, shown.Count) + "\">" + HttpUtility.HtmlEncode(EmptyMessage) + "</td></tr>");
            // Only the row indexes are reordered, so each index still names its DataTable row in
            // checkbox values and postback arguments.
            List<int> order = Enumerable.Range(0, data.Rows.Count).ToList();
            if (!string.IsNullOrEmpty(SortColumn) && data.Columns.Contains(SortColumn))
            {
                // Values that are not IComparable, such as DBNull, become null and sort first.
                // OrderBy is stable, so equal keys keep table order. Reversing then gives
                // descending order with those rows last.
                order = order.OrderBy(r => data.Rows[r][SortColumn] as IComparable).ToList();
                if (!SortAscending)
                    order.Reverse();
            }
            foreach (int i in order)
            {
                writer.Write("<tr>");
                if (MultiSelect)
                    writer.Write("<td><input type=\"checkbox\" name=\"" + UniqueID + "$sel\" value=\"" + i + "\"" + (State.IsSelected(i) ? " checked=\"checked\"" : "") + " /></td>");
                foreach (GridColumn column in shown)
                {
                    // A column with no matching table column shows an empty cell.
                    object value = data.Columns.Contains(column.ID) ? data.Rows[i][column.ID] : null;
                    string text = Display(value, column.Format);
                    // The text is encoded once here, before it goes into an input value or a link.
                    text = HttpUtility.HtmlEncode(text);
                    // Inputs are named UniqueID$row$columnID, e.g. "grid1$2$Amount", the key
                    // LoadPostData reads back. With UpdateRuleId, a change posts back with
                    // "update".
                    if (column.CanUpdate)
                        text = "<input type=\"text\" name=\"" + UniqueID + "$" + i + "$" + column.ID + "\" value=\"" + text + "\""
                            + (string.IsNullOrEmpty(UpdateRuleId) ? "" : " onchange=\"" + Page.ClientScript.GetPostBackEventReference(this, "update") + "\"") + " />";
                    else if (((column.DataType == DataType.Zoom && column.Zoom != null) || !string.IsNullOrEmpty(column.ZoomRule)) && text.Length > 0)
                        text = "<a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, "zoom:" + i + ":" + column.ID) + "\">" + text + "</a>";
                    writer.Write("<td>" + text + "</td>");
                }
                // The Delete link posts "delete:" plus the row's table index.
                if (!string.IsNullOrEmpty(DeleteRuleId))
                    writer.Write("<td><a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, "delete:" + i) + "\">Delete</a></td>");
                writer.Write("</tr>");
            }
            if (!string.IsNullOrEmpty(AddRuleId))
                writer.Write("<tr class=\"wx-add\"><td><a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, "add") + "\">Add</a></td></tr>");
        }

        /// <summary>A cell's text in the column's format; dates short by default, amounts to two places.</summary>
        private static string Display(object value, EditBox.TextFormats format)
        {
            // The default date shows as empty. Time format uses the short time pattern, and every
            // other format uses the short date pattern, both in the current culture.
            if (value is DateTime)
                return (DateTime)value == NullDefault.DateTimeDefault ? "" : ((DateTime)value).ToString(format == EditBox.TextFormats.Time ? "t" : "d");
            // Currency uses the currency pattern. Other formats give two fixed places, so 3.5
            // shows "3.50".
            if (value is decimal)
                return ((decimal)value).ToString(format == EditBox.TextFormats.Currency ? "C" : "0.00");
            return Converter.CastToString(value);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            // Checkboxes sharing a name post as a comma-joined list: "0,3" selects rows 0 and 3.
            // With none ticked nothing is posted, and the selection empties.
            if (MultiSelect)
            {
                string selected = postCollection[UniqueID + "$sel"];
                State.Select(string.IsNullOrEmpty(selected) ? new int[0] : selected.Split(',').Select(int.Parse));
            }
            // Cleared on each postback, so UpdatedRows lists only this request's edits.
            State.ClearUpdated();
            foreach (GridColumn column in m_Columns.Where(c => c.CanUpdate && State.Table.Columns.Contains(c.ID)))
                for (int i = 0; i < State.Table.Rows.Count; i++)
                {
                    string posted = postCollection[UniqueID + "$" + i + "$" + column.ID];
                    object value = State.Table.Rows[i][column.ID];
                    string shown = Display(value, column.Format);
                    // Comparing with the rendered text keeps untouched inputs from counting as
                    // edits. A decimal 3.5 renders "3.50", so a posted "3.50" leaves it alone.
                    if (posted != null && posted != shown)
                        State.UpdateCell(i, column.ID, posted);
                }
            // Returning false means RaisePostDataChangedEvent never runs. Rules come from
            // RaisePostBackEvent instead.
            return false;
        }

        public void RaisePostDataChangedEvent() { }

        /// <summary>"zoom:row:column": selects the row and opens the column's applet, or raises its rule, with
        /// the row's zoom value.</summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            // Post data is loaded before this event, so UpdatedRows already holds the edits when
            // the rule runs.
            if (eventArgument == "update")
            {
                ((Page)Page).RaiseRule(ID, UpdateRuleId, null);
                return;
            }
            if (eventArgument == "add")
            {
                ((Page)Page).RaiseRule(ID, AddRuleId, null);
                return;
            }
            // What remains is "delete:row" or "zoom:row:column", where row is the table index.
            string[] parts = eventArgument.Split(':');
            if (parts[0] == "delete")
            {
                // The key cell is found by ID, then by bind. A null KeyColumn yields a null key.
                GridState.GridCell keyCell = KeyColumn == null ? null : State.Rows[int.Parse(parts[1])].Cells[KeyColumn];
                // DeletedKeys holds only this deletion's key, which is also the rule's single
                // argument.
                State.DeletedKeys.Clear();
                State.DeletedKeys.Add(keyCell != null ? keyCell.Value : null);
                ((Page)Page).RaiseRule(ID, DeleteRuleId, new[] { keyCell != null ? keyCell.Value : null });
                return;
            }
            GridColumn column = m_Columns.FirstOrDefault(c => c.ID == parts[2]);
            int row = int.Parse(parts[1]);
            // Unknown columns and row indexes beyond the current table are ignored. So are zooms
            // the signed-in user lacks access to, while a ZoomAccessID of 0 skips the check.
            if (column == null || row >= State.Table.Rows.Count || (column.ZoomAccessID != 0 && !Welririx.Core.Security.SignedInUser.Current.HasAccess(column.ZoomAccessID)))
                return;
            // Without MultiSelect, the zoomed row becomes the only selection. With it, the ticks
            // from LoadPostData stand.
            if (!MultiSelect)
                State.Select(new[] { row });
            // The passed value comes from ZoomColumn when set, otherwise from the zoomed column
            // itself.
            GridState.GridCell cell = State.Rows[row].Cells[column.ZoomColumn ?? column.ID];
            object key = cell != null ? cell.Value : null;
            Page page = (Page)Page;
            // ZoomRule takes precedence. The applet named by Zoom is called only when no rule is
            // set.
            if (!string.IsNullOrEmpty(column.ZoomRule))
                page.RaiseRule(ID, column.ZoomRule, new[] { key });
            else
                page.CallApplet(ID, column.Zoom, key);
        }
    }
}
