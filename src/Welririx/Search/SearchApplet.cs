using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Search
{
    /// <summary>
    /// An applet that searches: its view's search fields (controls with a Bind) and the where
    /// operatives its code adds select the rows of its results grid, whose columns name the
    /// properties to show. Its fields go by decorated names too: "SearchEdit_ebService" is the
    /// edit box ebService, "SearchCombo_", "SearchCheck_" and "SearchRange_" the other kinds.
    /// </summary>
    public class SearchApplet : VisualApplet
    {
        private const string m_SVPreOps = "Welririx.Search.PreOps";
        private const string m_SVCriteria = "Welririx.Search.Criteria";
        private const string m_SVSearchOnLoad = "Welririx.Search.OnLoad";
        private const string m_SVGridID = "Welririx.Search.GridID";
        private static readonly Regex s_Decorated = new Regex("^Search(Edit|Combo|Check|Range)_(.+)$");

        /// <summary>Whether the search returns each row once, however many joined rows match.</summary>
        public bool UseDistinctSelect { get; set; }

        /// <summary>The product family of the applet's components: the last part of its namespace.</summary>
        protected string Family
        {
            get { return GetType().Namespace.Split('.').Last(); }
        }

        protected Result InitView(bool isPopup, string url)
        {
            return InitView(isPopup, false, url, null);
        }

        /// <summary>Shows the search view (in a window of its own when it is a popup); the
        /// operatives given here restrict the search that runs at once when asked, and no later one.</summary>
        protected Result InitView(bool isPopup, bool searchOnLoad, string url, DBOperativeCollection preOps = null)
        {
            SaveStateValue(m_SVPreOps, preOps ?? new DBOperativeCollection());
            SaveStateValue(m_SVSearchOnLoad, searchOnLoad);
            return isPopup ? OpenModalWindow(url, 800, 600) : SetViewPage(url);
        }

        protected override Result InitialLoad()
        {
            Result result = base.InitialLoad();
            if (true.Equals(GetStateValue(m_SVSearchOnLoad)))
                result += PerformSearch();
            ClearStateValue(m_SVPreOps);
            return result;
        }

        /// <summary>Hands the results grid, with the rows the user selected, to the caller's close delegate.</summary>
        public virtual Result ReturnSelection()
        {
            GridState state = GridID != null ? GetControlValue(GridID) as GridState : null;
            if (state == null || state.SelectedRows.Count == 0)
                return OpenMessageBox(LocalStrings.Load("SelectRow"));
            return CloseModalView(state);
        }

        /// <summary>Closes the search without a choice.</summary>
        public virtual Result CancelSearch()
        {
            return CloseModalView();
        }

        public virtual Result PerformSearch()
        {
            return PerformSearchAddingWhereOps(new DBOperativeCollection());
        }

        /// <summary>The grid of the results: the first grid of the view.</summary>
        private string GridID
        {
            get
            {
                if (Page != null)
                {
                    Grid grid = Page.ViewControls().OfType<Grid>().FirstOrDefault();
                    SaveStateValue(m_SVGridID, grid != null ? grid.ID : null);
                }
                return (string)GetStateValue(m_SVGridID);
            }
        }

        /// <summary>The operatives of the view's search fields that hold a value.</summary>
        private DBOperativeCollection Criteria()
        {
            if (Page == null)
                return GetStateValue(m_SVCriteria) as DBOperativeCollection ?? new DBOperativeCollection();
            DBOperativeCollection criteria = new DBOperativeCollection();
            foreach (ISearchField field in Page.ViewControls().OfType<ISearchField>())
                if (!string.IsNullOrEmpty(field.Bind) && IsShown((System.Web.UI.Control)field))
                    criteria.AddRange(field.GetOperatives(Family));
            SaveStateValue(m_SVCriteria, criteria);
            return criteria;
        }

        private static bool IsShown(System.Web.UI.Control control)
        {
            for (; control != null; control = control.Parent)
                if (!control.Visible)
                    return false;
            return true;
        }

        /// <summary>Searches with the view's fields, the InitView operatives and the given ones,
        /// and binds the rows found to the results grid.</summary>
        public Result PerformSearchAddingWhereOps(DBOperativeCollection whereOps)
        {
            string gridID = GridID;
            GridState state = gridID != null ? GetControlValue(gridID) as GridState : null;
            if (state == null)
                return new Result(this, 0, ResultSeverity.Error, LocalStrings.Load("ControlNotFound", "Grid"));
            DBOperativeCollection where = new DBOperativeCollection();
            where.AddRange(GetStateValue(m_SVPreOps) as DBOperativeCollection ?? new DBOperativeCollection());
            where.AddRange(Criteria());
            where.AddRange(whereOps);

            List<GridState.GridColumnInfo> columns = state.Columns.Where(c => !string.IsNullOrEmpty(c.Bind)).ToList();
            GridState.GridColumnInfo key = state.PrimaryColumn ?? columns.First();
            SqlQuery query = new SqlQuery(key.Bind.Split('.')[0]);
            string sql = query.Select(columns.Select(c => new KeyValuePair<string, string>(c.Bind, c.ID)), where, null, UseDistinctSelect);
            GridState.GridColumnInfo order = columns.FirstOrDefault(c => c != key) ?? key;
            DataTable rows = query.Run(sql + " ORDER BY \"" + order.ID + "\"");
            state.AddData(rows);
            return SetControlValue(gridID, state);
        }

        /// <summary>A warning when a collection read as many rows as its MaxRecords allows: more may match.</summary>
        public static Result AssertRecordCount(IComponentCollection collection)
        {
            if (collection.MaxRecords > 0 && collection.Count >= collection.MaxRecords)
                return new Result(null, 0, ResultSeverity.Warning, LocalStrings.Load("MoreRecordsFound", collection.MaxRecords));
            return Result.Success;
        }

        /// <summary>Empties the search fields and the results.</summary>
        public virtual Result ClearForm()
        {
            if (Page != null)
                foreach (ISearchField field in Page.ViewControls().OfType<ISearchField>())
                    field.Value = null;
            string gridID = GridID;
            GridState state = gridID != null ? GetControlValue(gridID) as GridState : null;
            if (state != null)
                state.Refresh();
            return Result.Success;
        }

        protected override string ResolveControlID(string name)
        {
            Match match = s_Decorated.Match(name ?? "");
            return match.Success ? match.Groups[2].Value : name;
        }

        /// <summary>The decorated name of a search field: SearchEdit_ebAccountNo for an edit box.</summary>
        public override string GetDecoratedName(string name)
        {
            System.Web.UI.Control control = FindControl(name);
            string kind = control is EditBox ? "Edit" : control is DropDownBox ? "Combo" : control is UI.Web.Controls.CheckBox ? "Check" : control is SearchRange ? "Range" : null;
            return kind != null ? "Search" + kind + "_" + name : name;
        }
    }
}
