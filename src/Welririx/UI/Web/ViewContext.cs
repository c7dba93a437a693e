namespace Welririx.UI.Web
{
    /// <summary>What the current rule was raised from: the control, its data and the page.</summary>
    public class ViewContext
    {
        /// <summary>The ID of the control that raised the rule.</summary>
        public string SourceID { get; set; }

        /// <summary>The arguments that the control passed with the rule.</summary>
        public object Data { get; set; }

        public Welririx.UI.Web.Controls.Page Page { get; set; }
    }
}
