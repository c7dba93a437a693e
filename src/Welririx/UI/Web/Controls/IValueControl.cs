namespace Welririx.UI.Web.Controls
{
    /// <summary>A control whose value an applet reads and sets by the control's ID.</summary>
    public interface IValueControl
    {
        object Value { get; set; }
    }
}
