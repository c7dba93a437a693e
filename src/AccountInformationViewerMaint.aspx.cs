/*
 * Declares an ASP.NET user control with typed fields for delinquency, payment arrangement,
 * bankruptcy and collections controls: edit boxes for levels, dates and balances, and text
 * templates for the action and history links. ASP.NET assigns each field from the markup control
 * with the same ID. No member writes to these fields, and the only behaviour is OnInit wiring the
 * empty Page_Load to the Load event.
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
	///		Summary description for AccountInformationViewerMaint.
	/// </summary>
	public class AccountInformationViewerMaint : System.Web.UI.UserControl
	{
		/// <summary>
		/// Each field name must match its markup control ID exactly; a mismatch leaves the field
		/// null with no compile-time error.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebCurrentDelinquencyLevel;
		protected Welririx.UI.Web.Controls.EditBox ebEnteredDelinquency;
		protected Welririx.UI.Web.Controls.EditBox ebExtensionDays;
		protected Welririx.UI.Web.Controls.EditBox ebLastModified;
		protected Welririx.UI.Web.Controls.EditBox ebNextLevelServiceRequest;
		protected Welririx.UI.Web.Controls.EditBox ebNoticePrinted;
		protected Welririx.UI.Web.Controls.GroupArea GBDelinquency;
		protected Welririx.UI.Web.Controls.TextTemplate ttSetDelinquencyPreferencesLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttDecrementDelinquencyLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttHoldAtCurrentLevelLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttGrantExtensionLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttIncrementDelinquencyLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttResolveDelinquencyLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttRecordDelinquencyLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttReviewDelinquencyHistoryLink;
		protected Welririx.UI.Web.Controls.GroupArea GBPaymentArrangement;
		protected Welririx.UI.Web.Controls.EditBox ebNextInstallmentDueDate;
		protected Welririx.UI.Web.Controls.EditBox ebNextInstallmentAmount;
		protected Welririx.UI.Web.Controls.EditBox ebPaymentArrangementBalance;
		protected Welririx.UI.Web.Controls.TextTemplate ttSetPaymentArrangementPreferencesLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttReviewTermsLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttRecordCurrentDetailsLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttViewArrangementHistoryLink;
		/// <summary>
		/// No GroupArea field is declared for the bankruptcy controls, unlike the delinquency,
		/// payment arrangement and collections sections, so server code cannot reach their
		/// enclosing area through this class.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebNotificationDate;
		protected Welririx.UI.Web.Controls.EditBox ebBankruptcyType;
		protected Welririx.UI.Web.Controls.TextTemplate ttReviewBankruptcyDetailsLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttViewBankruptcyHistoryLink;
		protected Welririx.UI.Web.Controls.GroupArea GBCollections;
		protected Welririx.UI.Web.Controls.EditBox ebCollectionsBalance;
		protected Welririx.UI.Web.Controls.EditBox ebCollectionsStatus;
		protected Welririx.UI.Web.Controls.TextTemplate ttReviewCollectionsDetailsLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttViewCollectionsHistoryLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttCancelPaymentArrangementLink;

        private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load handler is already attached when
		/// the Init event is raised and long before the Load phase calls Page_Load.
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
