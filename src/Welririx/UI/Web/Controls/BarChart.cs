using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using Welririx.Core.Business;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A bar chart: one item (a series of values) per thing measured, over labelled
    /// x positions; it draws itself as HTML bars scaled to the largest value.</summary>
    public class BarChart
    {
        public class BarChartItem
        {
            public string Label { get; set; }
            public List<double> Values { get; private set; }

            public BarChartItem()
            {
                Values = new List<double>();
            }
        }

        public string ID { get; private set; }
        public string XLabel { get; set; }
        public string YLabel { get; set; }
        public List<BarChartItem> Items { get; private set; }
        public List<string> XLabels { get; private set; }

        public BarChart(string id)
        {
            ID = id;
            Items = new List<BarChartItem>();
            XLabels = new List<string>();
        }

        /// <summary>Labels the x positions with month names: count positions from a month (its Month +
        /// 12 x Year, as the consumption data counts them), a step of months apart.</summary>
        public void SetMonthXLabels(int firstMonth, int step, int count, CultureInfo culture)
        {
            XLabels.Clear();
            for (int i = 0; i < count; i += Math.Max(step, 1))
                XLabels.Add(new DateTime(1, 1, 1).AddMonths(firstMonth - 13 + i).ToString("MMM yyyy", culture));
        }

        public string ToHtml()
        {
            double max = Items.SelectMany(i => i.Values).Where(v => v != NullDefault.DoubleDefault).DefaultIfEmpty(0).Max();
            StringBuilder html = new StringBuilder("<table class=\"wx-chart\"><caption>" + HttpUtility.HtmlEncode(YLabel) + "</caption>");
            foreach (BarChartItem item in Items)
            {
                html.Append("<tr><th>" + HttpUtility.HtmlEncode(item.Label) + "</th>");
                foreach (double value in item.Values)
                {
                    int height = value == NullDefault.DoubleDefault || max <= 0 ? 0 : (int)Math.Round(100 * value / max);
                    html.Append("<td title=\"" + (value == NullDefault.DoubleDefault ? "" : value.ToString(CultureInfo.InvariantCulture))
                        + "\"><div style=\"height:" + height + "px;width:12px;background:#36c\"></div></td>");
                }
                html.Append("</tr>");
            }
            // The values stand right-aligned, the latest last: so do the labels.
            int columns = Items.Select(i => i.Values.Count).DefaultIfEmpty(0).Max();
            html.Append("<tr><td></td>" + string.Concat(Enumerable.Repeat("<td></td>", Math.Max(columns - XLabels.Count, 0)))
                + string.Join("", XLabels.Select(l => "<td>" + HttpUtility.HtmlEncode(l) + "</td>"))
                + "</tr><tr><td colspan=\"99\">" + HttpUtility.HtmlEncode(XLabel) + "</td></tr></table>");
            return html.ToString();
        }
    }
}
