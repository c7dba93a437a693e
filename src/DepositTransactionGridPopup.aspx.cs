using System;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for DepositTransactionGridPopup.
	/// </summary>
	public class DepositTransactionGridPopup : Welririx.UI.Web.Controls.Page
	{
		protected Welririx.UI.Web.Controls.NavigationBar navBarBill;
		protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
		protected Welririx.UI.Web.Controls.EditBox ebCustomer;
		protected Welririx.UI.Web.Controls.GroupArea gaAccountInfo;
		protected Welririx.Property.AddressControl AddressControl1;
		protected Welririx.UI.Web.Controls.Grid gdDepositTransactions;
		protected Welririx.UI.Web.Controls.GroupArea gaTransactionGrid;


		#region Web Form Designer generated code
		private void Page_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load is attached before the
		/// base load events fire.
		/// </summary>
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
