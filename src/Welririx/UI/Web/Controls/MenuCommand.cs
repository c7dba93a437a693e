using System;

namespace Welririx.UI.Web.Controls
{
    /// <summary>One command of a button's menu: its text and the rule it raises.</summary>
    [Serializable]
    public class MenuCommand
    {
        public string Text { get; private set; }
        public string RuleId { get; private set; }

        public MenuCommand(string text, string ruleId)
        {
            Text = text;
            RuleId = ruleId;
        }
    }
}
