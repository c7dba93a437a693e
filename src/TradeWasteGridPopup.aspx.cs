namespace Welririx.Billing
{
    using System;
    using Welririx.Property;
    using System.Web.UI;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;

    /// <summary>
    /// Code-behind for the trade waste popup; the page itself holds no logic and
    /// TradeWasteGridPopupApplet drives it.
    /// </summary>
    public class TradeWasteGridPopup : Welririx.UI.Web.Controls.Page
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        /// 
        #region Control Declarations
        protected Welririx.UI.Web.Controls.NavigationBar navBarBill;
        protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
        protected Welririx.UI.Web.Controls.EditBox ebCustomer;
        protected Welririx.UI.Web.Controls.GroupArea gaAccountInfo;
        protected Welririx.Property.AddressControl AddressControl1;
        protected Welririx.UI.Web.Controls.Grid grdSearch;
        protected Welririx.UI.Web.Controls.GroupArea gaPaymentsGrid;
        protected Welririx.UI.Web.Controls.GroupArea gaTransactionGrid;
        #endregion Control Declarations

        private void Page_Load(object sender, EventArgs e)
        {
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent must run before base.OnInit so the Load handler is wired before the
        /// base class raises events.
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
