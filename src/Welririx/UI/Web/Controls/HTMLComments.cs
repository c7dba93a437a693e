/*
 * A multi-line text box whose Value reads its Text and sets it from any object, converted to a
 * string by Core.Converter.CastToString.
 */
namespace Welririx.UI.Web.Controls
{
    /// <summary>A box of several lines of comments.</summary>
    public class HTMLComments : System.Web.UI.WebControls.TextBox, IValueControl
    {
        public HTMLComments()
        {
            TextMode = System.Web.UI.WebControls.TextBoxMode.MultiLine;
        }

        public object Value
        {
            get { return Text; }
            set { Text = Core.Converter.CastToString(value); }
        }
    }
}
