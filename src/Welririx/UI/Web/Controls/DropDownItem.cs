using System;

namespace Welririx.UI.Web.Controls
{
    /// <summary>One choice of a drop down box: the value it stands for and the text shown.</summary>
    [Serializable]
    public class DropDownItem
    {
        public string Value { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }

        public DropDownItem() { }

        public DropDownItem(string value, string text, string description)
        {
            Value = value;
            Text = text;
            Description = description;
        }
    }
}
