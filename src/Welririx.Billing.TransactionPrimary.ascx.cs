namespace Welririx.Billing
{
    #region Namespaces
    using System;
    using System.ComponentModel;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    #endregion

    /// <summary>
    ///		Transaction grid tab.
    /// </summary>
    public class TransactionPrimary : System.Web.UI.UserControl
    {
        #region Controls

        /// <summary>
        /// Bound to the grdTransactions control in the tab markup; the applet looks it up by this
        /// ID to add paged data.
        /// </summary>
        protected Grid grdTransactions;
        protected Welririx.UI.Web.Controls.GroupArea gaTransactionGrid;
        #endregion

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
