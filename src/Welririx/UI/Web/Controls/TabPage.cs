namespace Welririx.UI.Web.Controls
{
    /// <summary>A page of a tab pane: a container that its rule fills with a user control.</summary>
    public class TabPage : UserControlContainer
    {
        public string Title { get; set; }

        /// <summary>The rule raised when the user picks this page; its argument is the page's ID.</summary>
        public string RuleId { get; set; }
    }
}
