using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>The place of a chart on a view; a CmdChartUpdate draws the chart into it.</summary>
    public class ChartControl : System.Web.UI.WebControls.WebControl
    {
        public ChartControl() : base(HtmlTextWriterTag.Div) { }
    }
}
