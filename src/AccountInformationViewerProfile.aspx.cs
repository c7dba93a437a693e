using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welririx.Billing
{
	/// <summary>
	///		Summary description for AccountInformationViewerProfile.
	/// </summary>
	public class AccountInformationViewerProfile : System.Web.UI.UserControl
	{
		/// <summary>
		/// Each field must keep the same name as its control id in the markup, or ASP.NET cannot
		/// assign it.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea gaAccount;
		protected Welririx.UI.Web.Controls.TextTemplate ttReviewAllAccountDetailsLink;
		protected Welririx.UI.Web.Controls.EditBox ebCycle;
		protected Welririx.UI.Web.Controls.EditBox ebOccupant;
		protected Welririx.UI.Web.Controls.EditBox ebBillingStatusDate;
		protected Welririx.UI.Web.Controls.EditBox ebBillingStatus;
		protected Welririx.UI.Web.Controls.EditBox ebAccountStatus;
		protected Welririx.UI.Web.Controls.EditBox ebInitiatedDate;
		protected Welririx.UI.Web.Controls.UserControlContainer uccProfileMain;

        /// <summary>
        /// Nothing to do here; the profile values are filled in by whatever hosts this control.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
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
