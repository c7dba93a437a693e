using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.UI.Web
{
    /// <summary>An applet that shows one component (an info viewer), opened with the component's key.</summary>
    public class InfoViewerApplet : VisualApplet
    {
        private const string m_SVCompID = "Welririx.InfoViewer.CompID";

        public virtual Result InitView(object key)
        {
            return InitView();
        }

        /// <summary>Names the CompList entry of the component that the viewer shows.</summary>
        protected Result InitInfoViewer(object key, string compID)
        {
            SaveStateValue(m_SVCompID, compID);
            return Result.Success;
        }

        /// <summary>Shows the component of another key (the next one of a list).</summary>
        public virtual Result InfoNextButtonClicked(object key, bool windowClosed)
        {
            return LoadInfoComponent(key);
        }

        /// <summary>Shows the component of another key (the previous one of a list).</summary>
        public virtual Result InfoPreviousButtonClicked(object key, bool windowClosed)
        {
            return LoadInfoComponent(key);
        }

        private Result LoadInfoComponent(object key)
        {
            IComponent component = CompList.GetByID((string)GetStateValue(m_SVCompID)) as IComponent;
            if (component == null || key == null || key.ToString().Trim().Length == 0)
                return Result.Success;
            component.PrimaryKey = Converter.CastToInt(key);
            return component.LoadByKey();
        }
    }
}
