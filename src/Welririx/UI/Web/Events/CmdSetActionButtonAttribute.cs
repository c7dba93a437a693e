/*
 * Emits script that first sets the button's disabled state, then either replaces its text through
 * wxSetValue or sets one named attribute on the element.
 */
namespace Welririx.UI.Web.Events
{
    /// <summary>Changes a setting of an action button in the browser: its text, or an attribute.</summary>
    public class CmdSetActionButtonAttribute : Command
    {
        public string ButtonID { get; private set; }
        public bool Disabled { get; private set; }
        public string Attribute { get; private set; }
        public string Value { get; private set; }

        public CmdSetActionButtonAttribute(string buttonID, bool disabled, string attribute, string value)
        {
            ButtonID = buttonID;
            Disabled = disabled;
            Attribute = attribute;
            Value = value;
        }

        public override string ToScript()
        {
            // Only an Attribute of exactly "Text" is written as the button's text. Any other name
            // goes to setAttribute, and the wxFind guard makes that step do nothing when the
            // element is not found.
            return "wxSetAttribute(" + Quote(ButtonID) + ",'disabled'," + (Disabled ? "true" : "false") + ");"
                + (Attribute == "Text" ? "wxSetValue(" + Quote(ButtonID) + "," + Quote(Value) + ");"
                    : "wxFind(" + Quote(ButtonID) + ")&&wxFind(" + Quote(ButtonID) + ").setAttribute(" + Quote(Attribute) + "," + Quote(Value) + ");");
        }
    }
}
