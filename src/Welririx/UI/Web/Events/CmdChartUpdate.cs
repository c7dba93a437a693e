/*
 * Sends a chart's HTML to the browser as script: a wxSetValue call with the chart control's ID and
 * the output of BarChart.ToHtml, both passed through Quote.
 */
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web.Events
{
    /// <summary>Draws a chart into its chart control in the browser.</summary>
    public class CmdChartUpdate : Command
    {
        public string ChartID { get; private set; }
        public BarChart Chart { get; private set; }

        public CmdChartUpdate(string chartID, BarChart chart)
        {
            ChartID = chartID;
            Chart = chart;
        }

        public override string ToScript()
        {
            // ToHtml runs when the script is built, not in the constructor.
            return "wxSetValue(" + Quote(ChartID) + "," + Quote(Chart.ToHtml()) + ");";
        }
    }
}
