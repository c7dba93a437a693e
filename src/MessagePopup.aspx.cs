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
	/// <summary> <strong>WebControl</strong> for the account message popup. 
	/// </summary>
	/// <remarks>
	/// <para>This is the Web Control for the VisualApplet (defined as an Applet).  
	/// It extends the ServerForm.Page object, so you can use 
	/// standard Microsoft Visual Studio <strong>Page Design Tools.</strong></para>
	/// </remarks>
	public class MessagePopup : Welririx.UI.Web.Controls.Page
	{
		protected Grid grdDisplayLogs;
		protected NavigationBar navBarBill;
		protected GroupArea gaAccountInfo;
		protected EditBox ebAccountNo;
		protected EditBox ebCustomer;
		/// <summary>
		/// Field names match the control ids in the page markup, which is how Web Forms binds them.
		/// </summary>
		protected Property.AddressControl AddressControl1;
		protected GridColumn gcLogType;
		protected GroupArea gaLogGrid;

		#region Page event handlers
		private void Page_Load(object sender, System.EventArgs e)
		{

		}

		#endregion

		#region Init Methods

		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Load handler is attached before
		/// the page lifecycle continues.
		/// </summary>
		override protected void OnInit( EventArgs e )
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
	}
}
