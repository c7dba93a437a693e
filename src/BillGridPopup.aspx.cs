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
    /// Summary description for BillGridPopup.
    /// </summary>
    public class BillGridPopup : Welririx.UI.Web.Controls.Page {
        protected Welririx.UI.Web.Controls.NavigationBar navBarBill;
        /// <summary>
        /// The applet finds this grid by the undecorated ID "grdBillLookup", so the markup ID must
        /// stay the same.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid grdBillLookup;
        protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
        protected Welririx.UI.Web.Controls.EditBox ebCustomer;
        protected Welririx.UI.Web.Controls.GroupArea gaAccountInfo;
        protected Welririx.Property.AddressControl AddressControl1;
        protected Welririx.UI.Web.Controls.GroupArea gaLogGrid;
        
        private void Page_Load(object sender, System.EventArgs e) {
		
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Designer wiring comes before base.OnInit so Page_Load is hooked up before Load.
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
