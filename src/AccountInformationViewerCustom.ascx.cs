/*
 * Code-behind for an account-details user control whose protected fields bind to the controls in
 * its markup: a group area, a link template, edit boxes for cycle, occupant, statuses and dates,
 * and a nested control container. Its only runtime logic attaches the empty Page_Load handler
 * during OnInit.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Billing;


namespace Welririx.Billing
{
	public partial class AccountInformationViewerCustom : System.Web.UI.UserControl
	{

        protected Welririx.UI.Web.Controls.GroupArea gaAccount;

        protected Welririx.UI.Web.Controls.TextTemplate ttReviewAllAccountDetailsLink;

        protected Welririx.UI.Web.Controls.EditBox ebCycle;

        protected Welririx.UI.Web.Controls.EditBox ebOccupant;

        protected Welririx.UI.Web.Controls.EditBox ebBillingStatusDate;

        protected Welririx.UI.Web.Controls.EditBox ebBillingStatus;

        protected Welririx.UI.Web.Controls.EditBox ebAccountStatus;

        protected Welririx.UI.Web.Controls.EditBox ebInitiatedDate;

        protected Welririx.UI.Web.Controls.UserControlContainer uccProfileMain;
		
		private void Page_Load(object sender, System.EventArgs e)
		{}
		override protected void OnInit(EventArgs e)
		{
			// The Load handler is attached during initialization, before the control's Load event
			// is raised.
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}

        
	}
}
