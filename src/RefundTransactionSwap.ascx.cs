/*
 * Code-behind for a refund transaction swap user control; its only member is an empty Load
 * handler, so the control's behaviour comes from its markup and base class.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Billing;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;
using System.Data.SqlClient;

namespace Welririx.Billing
{
	/// <summary>
    /// Refund transaction swap control
    /// </summary>
    public class RefundTransactionSwap : System.Web.UI.UserControl
    {		
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
    }
}
