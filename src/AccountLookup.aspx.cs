using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	///		Summary description for AccountLookup.
	/// </summary>
	public class AccountLookup : System.Web.UI.UserControl
	{
		/// <summary>
		/// Field names match the control ids in the user control markup; renaming one breaks that
		/// binding.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea	gaLookupOptions;
		protected Welririx.UI.Web.Controls.Grid		grdSearch;
		protected Welririx.UI.Web.Controls.EditBox	ebCustomer;
		protected Welririx.UI.Web.Controls.DropDownBox	ddAccountStatus;
		protected Welririx.UI.Web.Controls.SearchRange	srBillingStatusDate;
		protected Welririx.UI.Web.Controls.EditBox	ebAccountNo;
		protected Welririx.UI.Web.Controls.Label	lblAddress;
		protected Welririx.UI.Web.Controls.UserControlContainer	uccSearchAddress;
		protected Welririx.UI.Web.Controls.EditBox	ebBillingStatus;
		protected Welririx.UI.Web.Controls.EditBox ebService;
		protected Welririx.UI.Web.Controls.GroupArea			gaLookupResults;
		#region Page event handlers
		private void Page_Load(object sender, System.EventArgs e)
		{

		}

		#endregion

		#region Init Methods
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Load handler is attached in time.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the Web Form Designer.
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

		private void ebPersonalID_TextChanged(object sender, System.EventArgs e)
		{
		
		}

	}
}
