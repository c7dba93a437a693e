using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welririx.Billing
{
	/// <summary>
	///		Summary description for AccountInformationViewerSwap.
	/// </summary>
	public class AccountInformationViewerSwap : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.TabPane tpAccountInfo;
		/// <summary>
		/// The name ebCustomer starts with the prefix used for edit boxes but this field is a
		/// Label; it must match the markup id, so leave it as it is.
		/// </summary>
		protected Welririx.UI.Web.Controls.Label ebCustomer;
		protected Welririx.UI.Web.Controls.UserControlContainer uccAddress;
		protected Welririx.UI.Web.Controls.Label lblServiceAddress;
		protected Welririx.UI.Web.Controls.MapDrawer MapDrawer1;
		protected Welririx.UI.Web.Controls.Button Button1;
		protected Welririx.UI.Web.Controls.Label ebCurrentBalance;
		protected Welririx.UI.Web.Controls.Label ebDelinqBalance;
		protected Welririx.UI.Web.Controls.Label ebTotalBalance;
		protected Welririx.UI.Web.Controls.Label lblTotalBalanceLine;
		/// <summary>
		/// ebLast4 is bound by that id in the markup.
		/// </summary>
		protected Welririx.UI.Web.Controls.Label ebLast4;
		protected Welririx.UI.Web.Controls.GroupBox GBInformation;

        /// <summary>
        /// Nothing to do here; the balance labels are filled by whatever hosts this control.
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
