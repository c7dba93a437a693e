using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A place in a view into which a user control is loaded.</summary>
    public class UserControlContainer : Control, INamingContainer
    {
        /// <summary>Loads a user control (an .ascx path) as the container's content.</summary>
        public Control LoadUserControl(string path)
        {
            Control control = Page.LoadControl(path);
            control.ID = "_ctl0";
            Controls.Clear();
            Controls.Add(control);
            return control;
        }
    }
}
