using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web.Events;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{	
	/// <summary>
	/// Popup page for meters; the protected fields are bound by ID to controls declared in its
	/// markup.
	/// </summary>
	public class MultipleMeterPopup : Welririx.UI.Web.Controls.Page
	{
		#region Constants

		/// <summary>
		/// Field names must match the control IDs in the markup, or the fields stay null.
		/// </summary>
		protected Welririx.UI.Web.Controls.NavigationBar navBarBill;
		protected Welririx.UI.Web.Controls.EditBox ebService;
		protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
		protected Welririx.UI.Web.Controls.GroupArea gaMeterArea;
		protected Welririx.UI.Web.Controls.Grid grdMeterLookup;
		protected Welririx.UI.Web.Controls.GridColumn gcRelationship;
		protected Welririx.UI.Web.Controls.GroupArea gaAccountInfo;

		#endregion Constants

		#region Web Form Designer generated code

		private void Page_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that the Load handler is attached
			// before the Load event fires.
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
