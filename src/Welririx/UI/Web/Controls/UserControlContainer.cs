using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
    /// <summary>A place in a view into which a user control is loaded; until then it shows its
    /// own children.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class UserControlContainer : System.Web.UI.WebControls.WebControl, INamingContainer
    {
        public UserControlContainer() : base(HtmlTextWriterTag.Div) { }

        public bool FollowsRightEdge { get; set; }
        public bool FollowsBottomEdge { get; set; }
        public bool ResizesToContent { get; set; }

        /// <summary>The user control that the container loads when the view is built.</summary>
        public string RemoteSource
        {
            get { return (string)ViewState["RemoteSource"]; }
            set { ViewState["RemoteSource"] = value; }
        }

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
