using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using System;

namespace Welririx.Billing {
    /// <summary>
    /// Account information page; the only logic here is setting the header in Page_Load.
    /// </summary>
    public class AccountInformationViewer : Welririx.UI.Web.Controls.InfoViewerPage {
        protected Welririx.UI.Web.Controls.NavigationBar NBAccountInformationViewer;
        protected Welririx.UI.Web.Controls.UserControlContainer UserControlContainer2;
        protected Welririx.UI.Web.Controls.Label lblAddress;
        protected Welririx.UI.Web.Controls.GroupBox GBSearch;
        protected Welririx.UI.Web.Controls.Button button1;
        protected Welririx.UI.Web.Controls.Button button2;
        protected Welririx.UI.Web.Controls.UserControlContainer uccInformationSwap;

        private void Page_Load(object sender, EventArgs e) {
            //add header
            HeaderTitle = "Manage Account";
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent must run before base.OnInit so that Page_Load is attached before the
        /// page's Load event fires.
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
