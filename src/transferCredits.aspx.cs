/*
 * Declares the server controls of a credit reallocation form: an account number box, a grid with
 * bill type, credit type, available credit and credit amount columns, a total box, a bill type
 * drop-down with an unpaid amount box, and save and close buttons. ASP.NET assigns each protected
 * field the markup control with the same ID. Page_Load is empty, so the page has no logic of its
 * own.
 */
namespace Welririx.Billing
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web;
	using Welririx.Core;
	using Welririx.Core.Business;

	/// <summary>
	/// Summary description for TransferCredits.
	/// </summary>
	public class TransferCredits : Welririx.UI.Web.Controls.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Welririx.UI.Web.Controls.GroupArea gaReAllocateCredits;
		protected Welririx.UI.Web.Controls.EditBox ebAccountNumber;
		protected Welririx.UI.Web.Controls.GroupArea gaReallocateGrid;
		/// <summary>
		/// The IDs grdReAllocateCredits, ebTotalReAllocatedCredit, ebUnpaidAmount and
		/// ebAccountNumber match the strings ReallocateCreditsApplet passes to its control lookups,
		/// and gcTableKey and gcCreditAmount match its grid column names. Renaming one of these
		/// breaks those lookups.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid grdReAllocateCredits;
		protected Welririx.UI.Web.Controls.GridColumn gcTableKey;
		protected Welririx.UI.Web.Controls.GridColumn gcBillType;
		protected Welririx.UI.Web.Controls.GridColumn gcCreditType;
		protected Welririx.UI.Web.Controls.GridColumn gcAvailableCredit;
		protected Welririx.UI.Web.Controls.GridColumn gcCreditAmount;
		protected Welririx.UI.Web.Controls.EditBox ebTotalReAllocatedCredit;
		protected Welririx.UI.Web.Controls.GroupArea gaBillTypes;
		protected Welririx.UI.Web.Controls.EditBox ebAccountNum;
		protected Welririx.UI.Web.Controls.DropDownBox ddbReAllocateCreditToBillType;
		protected Welririx.UI.Web.Controls.EditBox ebUnpaidAmount;
		protected Welririx.UI.Web.Controls.Label lblRemark;
		protected Welririx.UI.Web.Controls.NavigationBar nbReAllocateCredits;
		protected Welririx.UI.Web.Controls.Button btnSave;
		protected Welririx.UI.Web.Controls.Button Spacer;
		protected Welririx.UI.Web.Controls.Button nbClose;

        protected void Page_Load(object sender, System.EventArgs e)
		{		

        }
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
            InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
