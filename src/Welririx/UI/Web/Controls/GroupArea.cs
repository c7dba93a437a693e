/*
 * Renders a panel with its Title as an HTML-encoded h3 heading before its children, and inserts
 * children in row-then-column order. Each read of PositionedControls returns a new wrapper, but
 * all wrappers write into this area's single position map, so earlier placements still count.
 */
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A titled area that groups controls.</summary>
    public class GroupArea : System.Web.UI.WebControls.Panel
    {
        public enum AutoLayoutStyle
        {
            Layout,
            Rows,
            Vertical,
            RowOrientationItemsTopAligned,
            Layout5Column_WideLabels_1_1_1_1_WideControl
        }

        /// <summary>Places controls in the area by column and row.</summary>
        public class PositionedControlCollection
        {
            private readonly GroupArea m_Area;

            internal PositionedControlCollection(GroupArea area)
            {
                m_Area = area;
            }

            /// <summary>Adds a control at a column and row: after the controls of earlier rows and columns.</summary>
            public void AddAtPosition(Control control, int column, int row)
            {
                // Rows sort first: column 2 of row 1 keys to 1002, before 2000 for column 0 of row
                // 2; this order holds only while columns stay below 1000.
                m_Area.m_Positions[control] = row * 1000 + column;
                // Only positioned children at or before the key count, and the new control is not
                // yet a child: with children keyed 1001 and 2000, a new 1002 goes at index 1.
                int index = m_Area.Controls.Cast<Control>().Count(c => m_Area.m_Positions.ContainsKey(c) && m_Area.m_Positions[c] <= row * 1000 + column);
                m_Area.Controls.AddAt(index, control);
            }
        }

        private readonly System.Collections.Generic.Dictionary<Control, int> m_Positions = new System.Collections.Generic.Dictionary<Control, int>();

        public PositionedControlCollection PositionedControls
        {
            get { return new PositionedControlCollection(this); }
        }

        public string Title
        {
            get { return (string)ViewState["Title"]; }
            set { ViewState["Title"] = value; }
        }

        public string IconUrl
        {
            get { return (string)ViewState["IconUrl"]; }
            set { ViewState["IconUrl"] = value; }
        }

        public bool FollowsRightEdge { get; set; }
        public AutoLayoutStyle LayoutStyle { get; set; }
        public bool DebugShowTableLines { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(Title))
                writer.Write("<h3>" + HttpUtility.HtmlEncode(Title) + "</h3>");
            base.RenderContents(writer);
        }
    }
}
