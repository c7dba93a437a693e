using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Billing;
using Welririx.Resources;

namespace Welririx.Billing
{
	/// <summary>
	///		Summary description for AccountInformationViewerStatus.
	/// </summary>
	public class AccountInformationViewerStatus : System.Web.UI.UserControl
	{
		/// <summary>
		/// The paired alert templates and expire links, numbered 1 and 2, are bound by their
		/// numbered ids; renumbering them breaks the binding to the markup.
		/// </summary>
		protected Welririx.UI.Web.Controls.TextTemplate ttStatusAlerts1;
		protected Welririx.UI.Web.Controls.TextTemplate ttStatusExpireAlertLink1;
		protected Welririx.UI.Web.Controls.TextTemplate ttStatusExpireAlertLink2;
		protected Welririx.UI.Web.Controls.GroupArea gaQuickLinks;
		protected Welririx.UI.Web.Controls.GroupArea gaPageGroups;
		protected Welririx.UI.Web.Controls.GroupArea gaRightSideGroups;
		/// <summary>
		/// The left and right containers load their child controls at run time, so this class has
		/// no fixed list of the groups it shows.
		/// </summary>
		protected Welririx.UI.Web.Controls.UserControlContainer uccLeftSideGroups;
		protected Welririx.UI.Web.Controls.UserControlContainer uccRightSideGroups;
		protected Welririx.UI.Web.Controls.GroupArea GroupArea1;
		protected Welririx.UI.Web.Controls.TextTemplate ttStatusAlerts2;

        /// <summary>
        /// Nothing to do here; this control only lays out the status panels.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Attaching the handler inside InitializeComponent before base.OnInit is what lets
		/// Page_Load run.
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
