using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>
	///		Summary description for DepositTransactionSummary.
	/// </summary>
	public class DepositTransactionSummary : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.Grid gdDepositTransactionsSum;
		protected Welririx.UI.Web.Controls.GroupArea gaTransactionGrid;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
		}

		#region Web Form Designer generated code
		/// <summary>
		/// The Load handler is wired up before base.OnInit so that Page_Load is attached before the
		/// load events fire.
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
