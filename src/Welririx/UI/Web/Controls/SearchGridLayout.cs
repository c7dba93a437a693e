using System;

namespace Welririx.UI.Web.Controls
{
    /// <summary>
    /// The frame of a search popup: its fields and grid, followed by the commands Search, Clear,
    /// Select (hands the selected rows back to the caller) and Cancel.
    /// </summary>
    public class SearchGridLayout : GroupArea
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Controls.Add(new Button { ID = "btSearch", Text = "Search", ClickRuleId = "PerformSearch" });
            Controls.Add(new Button { ID = "btClear", Text = "Clear", ClickRuleId = "ClearForm" });
            Controls.Add(new Button { ID = "btSelect", Text = "Select", ClickRuleId = "ReturnSelection" });
            Controls.Add(new Button { ID = "btCancel", Text = "Cancel", ClickRuleId = "CancelSearch" });
        }
    }
}
