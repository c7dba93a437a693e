namespace Welririx.Billing
{
    #region Namespaces
    using System;
    using Welririx.Core;
    #endregion

    /// <summary>
    /// Summary description for TransactionGridPopup.
    /// </summary>
    public class TransactionGridPopup : Welririx.UI.Web.Controls.Page
    {
        #region Controls

        /// <summary>
        /// Control fields are bound by ID from the page markup, so each name must match the control
        /// ID there or the field stays null.
        /// </summary>
        protected Welririx.UI.Web.Controls.NavigationBar navBarBill;
        protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
        protected Welririx.UI.Web.Controls.EditBox ebCustomer;
        protected Welririx.UI.Web.Controls.GroupArea gaAccountInfo;
        protected Welririx.Property.AddressControl AddressControl1;
        protected Welririx.UI.Web.Controls.GroupArea gaTransactionGrid;
        protected Welririx.UI.Web.Controls.TabPane tpAllTransactions;
        protected Welririx.UI.Web.Controls.Grid grdTransactions;
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {			
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler is attached before any
        /// load events are raised.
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
