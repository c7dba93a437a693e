using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welririx.Billing
{
	/// <summary>
	///		Summary description for AccountInformationViewerServiceChargeDetail.
	/// </summary>
	public class AccountInformationViewerServiceChargeDetail : System.Web.UI.UserControl
	{
		/// <summary>
		/// The service charge key column identifies each grid row, so the row actions depend on it.
		/// </summary>
		protected Welririx.UI.Web.Controls.GridColumn gcServiceChargeKey;
		protected Welririx.UI.Web.Controls.Label labelAccountTxt;
		protected Welririx.UI.Web.Controls.TextTemplate ttPendingCredits;
		protected Welririx.UI.Web.Controls.TextTemplate ttViewAccountTransactionSummaryLink;
		protected Welririx.UI.Web.Controls.Label labelDepositsAndInterest;
		/// <summary>
		/// The deposit and interest balances are shown beside links that act on them, so these
		/// fields and links should stay in the same group.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebDepositBalance;
		protected Welririx.UI.Web.Controls.EditBox ebInterestBalance;
		protected Welririx.UI.Web.Controls.TextTemplate ttModifyDepositDemandLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttApplyToAccountRefundLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttViewDITransactionSummaryLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttAppEventLinkRet;
		protected Welririx.UI.Web.Controls.Grid grdServiceCharge;
		protected Welririx.UI.Web.Controls.GroupArea gaServiceCharge;

        /// <summary>
        /// Nothing to do here; the grid and balances are filled by whatever hosts this control.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
