namespace Welririx.Billing {
    using System;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Resources;

    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;
    using Welririx.Core.Business; 

    /// <summary>
    /// Summary description for AllBalancesPopup.
    /// </summary>
    public class AllBalancesPopup : Welririx.UI.Web.Controls.Page {
        protected Welririx.UI.Web.Controls.NavigationBar navBarBill;
        protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
        protected Welririx.UI.Web.Controls.EditBox ebCustomer;
        protected Welririx.UI.Web.Controls.GroupArea gaAccountInfo;
        /// <summary>
        /// Tab pane whose tabs are filled by Rule_SwapAccountBalances and
        /// Rule_SwapBillTypeBalances.
        /// </summary>
        protected Welririx.UI.Web.Controls.TabPane tpAllBalances;
        protected Welririx.Property.AddressControl AddressControl1;
        
        private void Page_Load(object sender, System.EventArgs e) {
			
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Designer wiring comes before base.OnInit so Page_Load is subscribed in time.
        /// </summary>
        override protected void OnInit(EventArgs e) {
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
        private void InitializeComponent() {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
