/*
 * Code-behind for the page OneOffChargePopupApplet opens; its grdServiceCharge grid is the one the
 * applet finds by ID and fills. The only logic wires the empty Page_Load handler.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Billing;


namespace Welririx.Billing
{
	public partial class OneOffChargePopup : Welririx.UI.Web.Controls.Page
	{

        protected Welririx.UI.Web.Controls.TextTemplate ttViewDITransactionLink;

        protected Welririx.UI.Web.Controls.Grid grdServiceCharge;

        protected Welririx.UI.Web.Controls.GroupArea gaDepositCharge;
		
		private void Page_Load(object sender, System.EventArgs e)
		{}
		
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
