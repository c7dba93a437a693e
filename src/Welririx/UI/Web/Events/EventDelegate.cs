using Welririx.Core;

namespace Welririx.UI.Web.Events
{
    /// <summary>The delegate that a parent hands to a child applet, called when the child closes,
    /// or that a message box's answer goes to.</summary>
    public delegate Result EventDelegate(params object[] args);
}
