using System;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for ResolvedSRGridPopup.
	/// </summary>
	public class ResolvedSRGridPopup : Welririx.UI.Web.Controls.Page
    {
        protected Welririx.UI.Web.Controls.Grid grdDisplayLogs;
		protected Welririx.UI.Web.Controls.NavigationBar navBarBill;
        protected Welririx.UI.Web.Controls.GroupArea gaAccountInfo;
        protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
        protected Welririx.UI.Web.Controls.EditBox ebCustomer;
        protected Welririx.Property.AddressControl AddressControl1;
        protected Welririx.UI.Web.Controls.GridColumn gcTakenBy;
        protected Welririx.UI.Web.Controls.GridColumn gcRequestDescription;
        protected Welririx.UI.Web.Controls.GroupArea gaLogGrid;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that Page_Load is hooked up before
		/// the base class raises its load events.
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
