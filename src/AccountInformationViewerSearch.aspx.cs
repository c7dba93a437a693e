using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Billing;
using Welririx.Resources;


namespace Welririx.Billing
{
	/// <summary>
	///		Summary description for AccountInformationViewerSearch.
	/// </summary>
	public class AccountInformationViewerSearch : InfoViewerPage
	{
		/// <summary>
		/// Two of the search fields are named button1 and button2, and the three drop-down items
		/// have numeric suffixes; they are bound by those ids, so keep them as they are.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupBox GBSearch;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.NavigationBar NBAccountInformationViewerSearch;
		protected Welririx.UI.Web.Controls.EditBox ebCustomer;
		protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
		protected Welririx.UI.Web.Controls.DropDownItem dropDownItem1;
		protected Welririx.UI.Web.Controls.DropDownItem dropDownItem2;
		protected Welririx.UI.Web.Controls.DropDownItem dropDownItem3;
		/// <summary>
		/// Two containers swap different user controls into one page: one for the search inputs and
		/// one for the account details.
		/// </summary>
		protected Welririx.UI.Web.Controls.UserControlContainer uccSearchSwap;
		protected Welririx.UI.Web.Controls.DropDownBox dbSearchType;
		protected Welririx.UI.Web.Controls.UserControlContainer uccInformationSwap;

        private void Page_Load(object sender, System.EventArgs e)
		{
            // The title is a fixed English string, not one loaded from the resource file.
            this.HeaderTitle = "Manage Account InfoViewer";
		}

		#region Web Form Designer generated code
		/// <summary>
		/// The Load handler has to be attached before base.OnInit finishes, or Page_Load will not
		/// run.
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
