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
        public string ID { get; set; }
        public string Bind { get; set; }
        public string Caption { get; set; }
        public DataType DataType { get; set; }
        public string Format { get; set; }
        public bool HideAlways { get; set; }
        public string Zoom { get; set; }
        public string ZoomColumn { get; set; }
        public string ZoomRule { get; set; }
        public string ToolTip { get; set; }

        /// <summary>The user types the cells' values; a change raises the grid's UpdateRuleId.</summary>
        public bool Editable { get; set; }
    }
}
