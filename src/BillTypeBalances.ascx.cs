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
    ///		Summary description for BillTypeBalances.
    /// </summary>
    public class BillTypeBalances : System.Web.UI.UserControl {
        protected Welririx.UI.Web.Controls.GroupArea gaBillTypeBalances;
        protected Welririx.UI.Web.Controls.GridColumn gcBillType;
        protected Welririx.UI.Web.Controls.GridColumn gcCurrent;
        protected Welririx.UI.Web.Controls.GridColumn gcDelinquent;
        protected Welririx.UI.Web.Controls.GridColumn gcPenalty;
        protected Welririx.UI.Web.Controls.GridColumn gcTotal;
        protected Welririx.UI.Web.Controls.GridColumn gcPending;
        protected Welririx.UI.Web.Controls.GridColumn gcbalance;
        protected Welririx.UI.Web.Controls.Grid gdBillTypeBalances;


        private void Page_Load(object sender, System.EventArgs e) {
            // Put user code to initialize the page here
        }

        #region Web Form Designer generated code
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
