using System.Runtime.CompilerServices;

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

        public string Bind { get { return Get<string>(); } set { Set(value); } }

        public string Caption { get { return Get<string>(); } set { Set(value); } }

        public DataType DataType { get { return Get<DataType>(); } set { Set(value); } }

        public EditBox.TextFormats Format { get { return Get<EditBox.TextFormats>(); } set { Set(value); } }

        public bool HideAlways { get { return Get<bool>(); } set { Set(value); } }

        public string Zoom { get { return Get<string>(); } set { Set(value); } }

        public string ZoomColumn { get { return Get<string>(); } set { Set(value); } }

        public string ZoomRule { get { return Get<string>(); } set { Set(value); } }

        public string ToolTip { get { return Get<string>(); } set { Set(value); } }

        public string DisplayName { get { return Get<string>(); } set { Set(value); } }

        public string Moniker { get { return Get<string>(); } set { Set(value); } }

        public string SourceMoniker { get { return Get<string>(); } set { Set(value); } }

        public string SourceMode { get { return Get<string>(); } set { Set(value); } }

        public System.Web.UI.WebControls.Unit Width { get { return Get<System.Web.UI.WebControls.Unit>(); } set { Set(value); } }

        public int MaxSize { get { return Get<int>(); } set { Set(value); } }

        public int DecimalPlaces { get { return Get<int>(); } set { Set(value); } }

        public long ZoomAccessID { get { return Get<long>(); } set { Set(value); } }

        public bool IsUnique { get { return Get<bool>(); } set { Set(value); } }

        public bool ConvertNullRecs { get { return Get<bool>(); } set { Set(value); } }

        public bool Required { get { return Get<bool>(); } set { Set(value); } }

        public bool ReadOnly { get { return Get<bool>(); } set { Set(value); } }

        public bool CanUpdate { get { return Get<bool>(); } set { Set(value); } }

        private T Get<T>([CallerMemberName] string name = null)
        {
            object value = ViewState[name];
            return value == null ? default(T) : (T)value;
        }

        private void Set(object value, [CallerMemberName] string name = null)
        {
            ViewState[name] = value;
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
        }
    }
}
