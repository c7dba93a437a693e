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
    /// Summary description for ConsumptionHistoryGridPopup.
    /// </summary>
    public class ConsumptionHistoryGridPopup : Welririx.UI.Web.Controls.Page {
        protected Welririx.UI.Web.Controls.NavigationBar navBarBill;
        /// <summary>
        /// These containers are GroupBox controls, while the other popups use GroupArea.
        /// </summary>
        protected Welririx.UI.Web.Controls.GroupBox gaAccountInfo;
        protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
        protected Welririx.UI.Web.Controls.EditBox ebCustomer;
        protected Welririx.UI.Web.Controls.Grid grdDisplayCH;
        protected Welririx.UI.Web.Controls.GridColumn gcDisplayID;
        protected Welririx.UI.Web.Controls.GroupBox gaLogGrid;
        
        private void Page_Load(object sender, System.EventArgs e) {
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent goes before base.OnInit so the Load handler is subscribed first.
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
