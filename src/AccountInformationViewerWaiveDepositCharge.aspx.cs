/*
 * Declares the code-behind page for waiving a deposit charge, with a form, a group area, edit
 * boxes for the charge, amount, waiver and date, and a comments control. ASP.NET binds each field
 * to the markup control with the same ID, and Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for AccountInformationViewerWaiveDepositCharge.
	/// </summary>
	public class WaiveDepositCharge : Welririx.UI.Web.Controls.Page
	{
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Welririx.UI.Web.Controls.GroupArea gaWaiveDepositCharge;
        protected Welririx.UI.Web.Controls.EditBox ebDepositCharge;
        protected Welririx.UI.Web.Controls.EditBox ebAmount;
        protected Welririx.UI.Web.Controls.EditBox ebWaivedBy;
        protected Welririx.UI.Web.Controls.EditBox ebWaivedDate;
        protected Welririx.UI.Web.Controls.Label lblComments;
        protected Welririx.UI.Web.Controls.HTMLComments htDepositComments;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
