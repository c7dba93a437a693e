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
	/// Summary description for ReallocateCredits.
	/// </summary>
	public class ReallocateCredits : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// Designer field; the names must match the control IDs in the markup or the fields stay
		/// null.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Welririx.UI.Web.Controls.GroupArea GroupArea1;
		protected Welririx.UI.Web.Controls.Grid Grid1;
		protected Welririx.UI.Web.Controls.GridColumn gcBillType;
		protected Welririx.UI.Web.Controls.GridColumn gcCreditType;
		protected Welririx.UI.Web.Controls.GridColumn gcAvailableCredit;
		protected Welririx.UI.Web.Controls.GridColumn gcReAllocatedCredit;
		protected Welririx.UI.Web.Controls.EditBox ebAccountNumber;
		protected Welririx.UI.Web.Controls.DropDownBox ddbReAllocateCreditToBillType;
		protected Welririx.UI.Web.Controls.EditBox ebUnpaidAmount;
		protected Welririx.UI.Web.Controls.EditBox ebTotalReAllocatedCredit;
		protected Welririx.UI.Web.Controls.Label lblRemark;
		protected Welririx.UI.Web.Controls.NavigationBar nbReAllocateCredits;

        /// <summary>
        /// Page-level work is left to the applet, which loads and validates through its own
        /// callbacks.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
		{		

        }
		#region Web Form Designer generated code
		/// <summary>
		/// Wires Page_Load before the base Init runs, so the Load event reaches this page.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
            InitializeComponent();
			// Called after InitializeComponent so the handler registration is in place for the
			// rest of the lifecycle.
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
