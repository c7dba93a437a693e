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
    using Welririx.Core.Data;

    /// <summary>
    /// Summary description for AccountNumberPopup.
    /// </summary>
    public abstract class AccountNumberPopup : System.Web.UI.UserControl {
        protected Welririx.UI.Web.Controls.Label lblAddress;
        protected Welririx.UI.Web.Controls.EditBox ebFirstName;
        protected Welririx.UI.Web.Controls.EditBox ebLastName;
        protected Welririx.UI.Web.Controls.EditBox ebAccount;
        protected Welririx.UI.Web.Controls.EditBox ebCustomer;
        protected Welririx.UI.Web.Controls.EditBox ebMI;
        /// <summary>
        /// Search results grid; the applet's search fills it, and every query excludes accounts
        /// with status "G".
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gdAccountNumberSearch;
        protected Welririx.UI.Web.Controls.UserControlContainer uccAddressInfo;
        protected Welririx.UI.Web.Controls.SearchGridLayout sAccountGridLayout;

        private void Page_Load(object sender, System.EventArgs e) {
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent must run before base.OnInit so Page_Load is subscribed before the
        /// Load event can fire.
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
