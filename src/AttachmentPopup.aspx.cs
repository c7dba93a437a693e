/*
 * Code-behind for the popup page that AttachmentPopupApplet opens. Its protected fields bind to
 * the markup's log grid and its type column, the navigation bar, the account number and customer
 * boxes, and an address control. Its only logic wires the empty Page_Load handler in OnInit.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Billing;


namespace Welririx.Billing
{
	public partial class AttachmentPopup : Welririx.UI.Web.Controls.Page
	{
		
		protected Welririx.UI.Web.Controls.Grid grdDisplayLogs;
		
		protected Welririx.UI.Web.Controls.NavigationBar navBarBill;
		
		protected Welririx.UI.Web.Controls.GroupArea gaAccountInfo;
		
		protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
		
		protected Welririx.UI.Web.Controls.EditBox ebCustomer;
		
		protected Welririx.Property.AddressControl AddressControl1;

		protected Welririx.UI.Web.Controls.GridColumn gcLogType;

		protected Welririx.UI.Web.Controls.GroupArea gaLogGrid;
		
		private void Page_Load(object sender, System.EventArgs e)
		{}
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
