/*
 * Code-behind for a page built on InfoViewerPage; its empty Page_Load adds nothing of its own to
 * the base class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Welririx.Billing
{
    public class AccountInformationViewerAssign : Welririx.UI.Web.Controls.InfoViewerPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
