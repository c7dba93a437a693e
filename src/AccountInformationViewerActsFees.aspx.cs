/*
 * Declares an ASP.NET user control whose protected fields give server code typed access to account
 * balance, aging, current and prior bill, last payment and service charge display controls.
 * ASP.NET assigns each field from the markup control with the same ID, and no member of this class
 * writes to them. The only behaviour is OnInit attaching the empty Page_Load to the Load event
 * through InitializeComponent.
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
	///		Summary description for AccountInformationViewerActsFees.
	/// </summary>
	public class AccountInformationViewerActsFees : System.Web.UI.UserControl
	{
		/// <summary>
		/// Each field is filled by ASP.NET from the markup control whose ID matches the field name
		/// exactly, so renaming either side without the other leaves the field null at run time and
		/// gives no compile-time error.
		/// </summary>
		protected Welririx.UI.Web.Controls.TextTemplate ttTotalNumOfPayments;
		protected Welririx.UI.Web.Controls.TextTemplate ttViewAllBalancesLink;
		protected Welririx.UI.Web.Controls.GroupArea GBBalances;
		protected Welririx.UI.Web.Controls.GroupArea GBBills;
		protected Welririx.UI.Web.Controls.GroupArea GBLastPayment;
		protected Welririx.UI.Web.Controls.EditBox ebAgingCurrent;
		protected Welririx.UI.Web.Controls.EditBox ebAgingTotal;
		protected Welririx.UI.Web.Controls.TextTemplate labelBalancesTxt;
		protected Welririx.UI.Web.Controls.Label labelAging;
		protected Welririx.UI.Web.Controls.Label labelCurrentBill;
		protected Welririx.UI.Web.Controls.EditBox ebCurrentBillDueDate;
		protected Welririx.UI.Web.Controls.EditBox ebCurrentBillDelinquentDate;
		protected Welririx.UI.Web.Controls.EditBox ebCurrentBillBillAmount;
		protected Welririx.UI.Web.Controls.EditBox ebCurrentBillStatus;
		protected Welririx.UI.Web.Controls.Label labelPriorBill;
		protected Welririx.UI.Web.Controls.EditBox ebPriorBillBillAmount;
		protected Welririx.UI.Web.Controls.EditBox ebPriorBillDueDate;
		protected Welririx.UI.Web.Controls.EditBox ebPriorBillDelinquentDate;
		protected Welririx.UI.Web.Controls.EditBox ebPriorBillStatus;
		protected Welririx.UI.Web.Controls.TextTemplate ttReviewCurrentDetailsLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttReviewPriorDetailsLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttReviewAllBillsLink;
		protected Welririx.UI.Web.Controls.EditBox ebPaymentAmount;
		protected Welririx.UI.Web.Controls.EditBox ebPaymentDate;
		protected Welririx.UI.Web.Controls.EditBox ebPaymentSource;
		protected Welririx.UI.Web.Controls.EditBox ebPaymentStatus;
		protected Welririx.UI.Web.Controls.TextTemplate ttViewLastPaymentDetailsLink;
		protected Welririx.UI.Web.Controls.GroupArea gbOuterMain;
		protected Welririx.UI.Web.Controls.GroupArea GBServiceCharges;
		protected Welririx.UI.Web.Controls.UserControlContainer uccServiceChargeDetail;
		/// <summary>
		/// The four numbered aging boxes are declared apart from ebAgingCurrent and ebAgingTotal
		/// but follow the same ID matching rule.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebAging1;
		protected Welririx.UI.Web.Controls.EditBox ebAging2;
		protected Welririx.UI.Web.Controls.EditBox ebAging3;
		protected Welririx.UI.Web.Controls.EditBox ebAging4;
		protected Welririx.UI.Web.Controls.TextTemplate ttViewAllPaymentsLink;

        private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs first so the Load handler is attached before base.OnInit raises
		/// the Init event; Page_Load itself only runs later, in the Load phase.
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
