/*
 * Declares an ASP.NET user control that gives server code typed access to the maintenance action
 * areas and links for an account. These include closing or creating accounts, starting, stopping
 * or changing service, delinquency and payment arrangement actions, bills, payments, adjustments,
 * budget billing, direct debit, service requests, alerts, log entries and comments. ASP.NET fills
 * each protected field from the markup control with the matching ID. Nothing here reads or writes
 * those controls, and OnInit only attaches the empty Page_Load to the Load event.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welririx.Billing
{
	/// <summary>
	///		Summary description for AccountInformationViewerMaintenance.
	/// </summary>
	public class AccountInformationViewerMaintenance : System.Web.UI.UserControl
	{
		/// <summary>
		/// The GB-prefixed GroupArea fields are the section containers; like every field here, each
		/// is bound only when its name equals the control ID in the markup.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea GBMaintAccount;
		protected Welririx.UI.Web.Controls.GroupArea GBMaintServices;
		protected Welririx.UI.Web.Controls.GroupArea GBMaintDelinquency;
		protected Welririx.UI.Web.Controls.GroupArea GBMaintContacts;
		protected Welririx.UI.Web.Controls.GroupArea GBMaintBills;
		protected Welririx.UI.Web.Controls.GroupArea GBMaintAdjustments;
		protected Welririx.UI.Web.Controls.GroupArea GBMaintBudgetBilling;
		protected Welririx.UI.Web.Controls.TextTemplate ttCloseThisAccountLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttCreateNewOwnerAccountForThisAddressLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttCreateTenantAccountForThisAddressLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttStartNewServiceLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttStopServiceLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttModifyServiceLink;
		protected Welririx.UI.Web.Controls.Label labelDelinquencyTxt;
		/// <summary>
		/// These delinquency link fields share names with fields in the other delinquency control,
		/// but each control instance binds its own fields from its own markup, so the same names do
		/// not conflict.
		/// </summary>
		protected Welririx.UI.Web.Controls.TextTemplate ttSetDelinquencyPreferencesLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttDecrementDelinquencyLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttHoldAtCurrentLevelLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttGrantExtensionLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttIncrementDelinquencyLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttResolveDelinquencyLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttRecordDelinquencyLink;
		protected Welririx.UI.Web.Controls.Label labelPaymentArrangementsTxt;
		protected Welririx.UI.Web.Controls.TextTemplate ttSetPaymentArrangementPreferencesLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttCreatePaymentArrangementLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttSpecifyWhichContactsReceiveBillsLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttDeleteBillLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttReceivePaymentLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttAddAccountLevelAdjustmentLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttSetBudgetBillingPreferencesLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttSignupForBudgetBillingLink;
		protected Welririx.UI.Web.Controls.GroupArea GBMaintDirectDebit;
		protected Welririx.UI.Web.Controls.TextTemplate ttSetDirectDebitPreferencesLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttCreateServiceRequestLink;
		protected Welririx.UI.Web.Controls.GroupArea GBMaintServiceRequests;
		protected Welririx.UI.Web.Controls.TextTemplate ttAddServiceChargeLink;
		protected Welririx.UI.Web.Controls.GroupArea GBMaintServiceCharges;
		protected Welririx.UI.Web.Controls.TextTemplate ttReviewAlertsLink;
		protected Welririx.UI.Web.Controls.GroupArea GBMaintAlerts;
		protected Welririx.UI.Web.Controls.TextTemplate ttReviewLogEntriesLink;
		protected Welririx.UI.Web.Controls.GroupArea GBMaintLog;
		protected Welririx.UI.Web.Controls.TextTemplate ttReviewCommentsLink;
		protected Welririx.UI.Web.Controls.GroupArea GBMaintComments;
		/// <summary>
		/// These two labels have IDs that differ only by the Txt suffix, and each binds to its own
		/// control independently.
		/// </summary>
		protected Welririx.UI.Web.Controls.Label labelViewDirectDebitInfo;
		protected Welririx.UI.Web.Controls.Label labelViewDirectDebitInfoTxt;
		protected Welririx.UI.Web.Controls.TextTemplate ttSignupForDirectDebitLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttUpdateDirectDebitLink;
		/// <summary>
		/// ttSuspendAccountFromBilling and ttTransferBalance lack the Link suffix the other
		/// templates use. The field name still has to match the markup ID exactly as written.
		/// </summary>
		protected Welririx.UI.Web.Controls.TextTemplate ttSuspendAccountFromBilling;
		protected Welririx.UI.Web.Controls.GroupArea GBMaintPayments;
		protected Welririx.UI.Web.Controls.TextTemplate ttTransferBalance;
		protected Welririx.UI.Web.Controls.Label lblTransferBalance;

        private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
		/// Init event is raised.
		/// </summary>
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
