using System;
using Welririx.UI.Web.Controls;
using Welririx.Core.Data;
using Welririx.Property;

namespace Welririx.Billing
{
	/// <summary>
	/// Page behind the account log popup; it only declares controls.
	/// </summary>
	public class LogGridPopup : Page
	{
        #region Control Declarations
        protected Grid grdDisplayLogs;
        protected NavigationBar navBarBill;
        protected GroupArea gaAccountInfo;
        protected EditBox ebAccountNo;
        protected EditBox ebCustomer;
        protected AddressControl AddressControl1;
        protected GridColumn gcLogType;
        protected GroupArea gaLogGrid;
        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            
        }

        /// <summary>
        /// InitializeComponent must run before base.OnInit so Page_Load is attached in time.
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
        
    }
}
