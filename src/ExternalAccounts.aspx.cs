/*
 * Code-behind for a user control that declares a tab pane, customer and balance edit boxes, an
 * address container, a map drawer, a button and a group box, and attaches an empty load handler.
 * Each protected field is set by ASP.NET from the markup control with the same ID, so field names
 * and markup IDs must change together.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.UI.Web;


namespace Welririx.Billing
{
    /// <summary>
    ///		Summary description for ExternalAccounts.
    /// </summary>
    public class ExternalAccounts : System.Web.UI.UserControl
    {
        protected Welririx.UI.Web.Controls.TabPane tpAccountInfo;
        protected Welririx.UI.Web.Controls.EditBox ebCustomer;
        protected Welririx.UI.Web.Controls.UserControlContainer uccAddress;
        protected Welririx.UI.Web.Controls.Label lblServiceAddress;
        protected Welririx.UI.Web.Controls.MapDrawer MapDrawer1;
        protected Welririx.UI.Web.Controls.Button Button1;
        protected Welririx.UI.Web.Controls.EditBox ebCurrentBalance;
        protected Welririx.UI.Web.Controls.EditBox ebDelinqBalance;
        protected Welririx.UI.Web.Controls.EditBox ebTotalBalance;
        protected Welririx.UI.Web.Controls.Label lblTotalBalanceLine;
        protected Welririx.UI.Web.Controls.EditBox ebLast4;
        protected Welririx.UI.Web.Controls.GroupBox GBInformation;
        #region Page event handlers
        #region Page Load
        /// <summary>
        /// Empty handler: nothing is loaded or bound when the control loads.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {

        }
        #endregion
        #endregion

        #region Init Methods
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the Web Form Designer.
            //
            InitializeComponent();
            // base.OnInit runs after InitializeComponent, so the Load subscription exists before
            // the base initialisation completes.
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
