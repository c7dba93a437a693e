namespace Welririx.Billing
{
    #region Namespaces
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    #endregion

    /// <summary>
    ///		Transaction summary grid tab.
    /// </summary>
    public class TransactionSummary : System.Web.UI.UserControl
    {
        /// <summary>
        /// The applet finds this grid by the ID "gdTransactionsSum", so the markup ID must match.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gdTransactionsSum;
        protected Welririx.UI.Web.Controls.GroupArea gaTransactionGrid;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region Web Form Designer generated code
        /// <summary>
        /// The Load handler is wired before base.OnInit so it is attached when the control's load
        /// events fire.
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
