namespace Welririx.UI.Web.Controls
{
    /// <summary>A command offered on a menu: its text and the applet rule it raises.</summary>
    public class MenuCommand
    {
        public string Text { get; private set; }
        public string Rule { get; private set; }

        public MenuCommand(string text, string rule)
        {
            Text = text;
            Rule = rule;
        }
    }
}
