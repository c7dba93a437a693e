using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Other;
using Welririx.Core.Other.Validation;
using Welririx.Resources;
using Welririx.Resources.Other;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Operation;
using Welririx.Search;

namespace Welririx.Billing
{
    /// <summary>
    /// Manage Account Info Viewer
    /// </summary>
    public partial class AccountInformationViewerApplet : InfoViewerApplet
    {
    }
}
