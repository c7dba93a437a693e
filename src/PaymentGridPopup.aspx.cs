using System;
using Welririx.UI.Web.Controls;
using Welririx.Core.Data;
using Welririx.Property;

namespace Welririx.Billing
{
    /// <summary>
    /// Page behind the payments popup; it only declares controls, and its Page_Load does nothing.
    /// </summary>
    public class PaymentGridPopup : Page
    {
        #region Control Declarations
        protected NavigationBar navBarBill;
        protected EditBox ebAccountNo;
        protected EditBox ebCustomer;
        protected GroupArea gaAccountInfo;
        protected AddressControl AddressControl1;
        protected Grid grdSearch;
        protected GroupArea gaPaymentsGrid;
        protected GroupArea gaTransactionGrid;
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
