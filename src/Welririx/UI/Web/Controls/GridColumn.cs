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
    /// by ZoomRule, with the row's value of ZoomColumn.
    /// </summary>
    public class GridColumn
    {
        public GridColumn() { }

        public GridColumn(string id, string caption) : this(id, caption, null) { }

        public GridColumn(string id, string caption, string bind)
        {
            ID = id;
            Caption = caption;
            Bind = bind;
        }

        public string ID { get; set; }
        public string Bind { get; set; }
        public string Caption { get; set; }
        public DataType DataType { get; set; }
        public EditBox.TextFormats Format { get; set; }
        public int DecimalPlaces { get; set; }
        public System.Web.UI.WebControls.Unit Width { get; set; }

        /// <summary>The component class of the column's values.</summary>
        public string Moniker { get; set; }

        /// <summary>The access id the user needs for the zoom.</summary>
        public long ZoomAccessID { get; set; }

        /// <summary>The applet that shows a component value, and how (e.g. "Compact").</summary>
        public string SourceMoniker { get; set; }
        public string SourceMode { get; set; }

        /// <summary>The .NET format string of the column's Format.</summary>
        internal string FormatString
        {
            get
            {
                switch (Format)
                {
                    case EditBox.TextFormats.Currency: return "C";
                    case EditBox.TextFormats.Date: return "D";
                    case EditBox.TextFormats.Time: return "t";
                    case EditBox.TextFormats.ShortDate: return "d";
                    default: return DataType == DataType.Float ? "N" + (DecimalPlaces > 0 ? DecimalPlaces : 2) : null;
                }
            }
        }
        public bool HideAlways { get; set; }
        public string Zoom { get; set; }
        public string ZoomColumn { get; set; }
        public string ZoomRule { get; set; }
        public string ToolTip { get; set; }
    }
}
