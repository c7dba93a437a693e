using System;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A button that raises the applet rule named by ClickRuleId.</summary>
    public class Button : System.Web.UI.WebControls.Button
    {
        public string ClickRuleId { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ((Page)Page).RaiseRule(ID, ClickRuleId, null);
        }
    }
}
