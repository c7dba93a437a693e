using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
    /// <summary>
    /// Manage Account Info Viewer
    /// </summary>
    public partial class AccountInformationViewerApplet : InfoViewerApplet
    {
    }
}
