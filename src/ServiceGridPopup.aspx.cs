using System;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Exceptions;

namespace Welririx.Billing {
	/// <summary>
	/// Summary description for ServiceGridPopup.
	/// </summary>
	public class ServiceGridPopup : Welririx.UI.Web.Controls.Page
	{
		protected Welririx.UI.Web.Controls.NavigationBar navBarBill;
		protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
		protected Welririx.UI.Web.Controls.EditBox ebCustomer;
		protected Welririx.UI.Web.Controls.GroupArea gaAccountInfo;
		protected Welririx.Property.AddressControl AddressControl1;
		protected Welririx.UI.Web.Controls.Grid grdServiceLookup;
		protected Welririx.UI.Web.Controls.GroupArea gaLogGrid;


		#region Web Form Designer generated code
		private void Page_Load(object sender, EventArgs e)
		{
			// Put user code to initialize the page here
		}

		/// <summary>
		/// InitializeComponent runs first so the Load handler is hooked up before base.OnInit.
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
