namespace Welririx.UI.Web.Controls
{
    /// <summary>The kind of data in a grid column; a Zoom column's cells are links.</summary>
    public enum DataType
    {
        String,
        Int,
        Integer = Int,
        Float,
        Date,
        DateTime,
        Zoom
    }

    /// <summary>
    /// A column of a grid: its ID names the data column it shows, Bind the property path it
    /// comes from. A zoom column's cell opens the applet named by Zoom, or raises the rule named
    /// by ZoomRule, with the row's value of ZoomColumn. A column is a (hidden) control of its grid,
    /// so the applet finds it by ID and what it sets is kept across postbacks.
    /// </summary>
    public class GridColumn : System.Web.UI.Control
    {
        public GridColumn() { }

        public GridColumn(string id, string caption)
        {
            ID = id;
            Caption = caption;
        }

        public GridColumn(string id, string caption, string bind) : this(id, caption)
        {
            Bind = bind;
        }

        public string Bind
        {
            get { return (string)(ViewState["Bind"] ?? default(string)); }
            set { ViewState["Bind"] = value; }
        }

        public string Caption
        {
            get { return (string)(ViewState["Caption"] ?? default(string)); }
            set { ViewState["Caption"] = value; }
        }

        public DataType DataType
        {
            get { return (DataType)(ViewState["DataType"] ?? default(DataType)); }
            set { ViewState["DataType"] = value; }
        }

        public EditBox.TextFormats Format
        {
            get { return (EditBox.TextFormats)(ViewState["Format"] ?? default(EditBox.TextFormats)); }
            set { ViewState["Format"] = value; }
        }

        public bool HideAlways
        {
            get { return (bool)(ViewState["HideAlways"] ?? default(bool)); }
            set { ViewState["HideAlways"] = value; }
        }

        public string Zoom
        {
            get { return (string)(ViewState["Zoom"] ?? default(string)); }
            set { ViewState["Zoom"] = value; }
        }

        public string ZoomColumn
        {
            get { return (string)(ViewState["ZoomColumn"] ?? default(string)); }
            set { ViewState["ZoomColumn"] = value; }
        }

        public string ZoomRule
        {
            get { return (string)(ViewState["ZoomRule"] ?? default(string)); }
            set { ViewState["ZoomRule"] = value; }
        }

        public string ToolTip
        {
            get { return (string)(ViewState["ToolTip"] ?? default(string)); }
            set { ViewState["ToolTip"] = value; }
        }

        public string DisplayName
        {
            get { return (string)(ViewState["DisplayName"] ?? default(string)); }
            set { ViewState["DisplayName"] = value; }
        }

        public string Moniker
        {
            get { return (string)(ViewState["Moniker"] ?? default(string)); }
            set { ViewState["Moniker"] = value; }
        }

        public string SourceMoniker
        {
            get { return (string)(ViewState["SourceMoniker"] ?? default(string)); }
            set { ViewState["SourceMoniker"] = value; }
        }

        public string SourceMode
        {
            get { return (string)(ViewState["SourceMode"] ?? default(string)); }
            set { ViewState["SourceMode"] = value; }
        }

        public System.Web.UI.WebControls.Unit Width
        {
            get { return (System.Web.UI.WebControls.Unit)(ViewState["Width"] ?? default(System.Web.UI.WebControls.Unit)); }
            set { ViewState["Width"] = value; }
        }

        public int MaxSize
        {
            get { return (int)(ViewState["MaxSize"] ?? default(int)); }
            set { ViewState["MaxSize"] = value; }
        }

        public int DecimalPlaces
        {
            get { return (int)(ViewState["DecimalPlaces"] ?? default(int)); }
            set { ViewState["DecimalPlaces"] = value; }
        }

        public long ZoomAccessID
        {
            get { return (long)(ViewState["ZoomAccessID"] ?? default(long)); }
            set { ViewState["ZoomAccessID"] = value; }
        }

        public bool IsUnique
        {
            get { return (bool)(ViewState["IsUnique"] ?? default(bool)); }
            set { ViewState["IsUnique"] = value; }
        }

        public bool ConvertNullRecs
        {
            get { return (bool)(ViewState["ConvertNullRecs"] ?? default(bool)); }
            set { ViewState["ConvertNullRecs"] = value; }
        }

        public bool Required
        {
            get { return (bool)(ViewState["Required"] ?? default(bool)); }
            set { ViewState["Required"] = value; }
        }

        public bool ReadOnly
        {
            get { return (bool)(ViewState["ReadOnly"] ?? default(bool)); }
            set { ViewState["ReadOnly"] = value; }
        }

        public bool CanUpdate
        {
            get { return (bool)(ViewState["CanUpdate"] ?? default(bool)); }
            set { ViewState["CanUpdate"] = value; }
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
        }
    }
}
