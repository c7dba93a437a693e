/*
 * Declares the server controls of a balances panel: group areas for aging, active, pending,
 * deposit and account balances, each with its edit boxes and labels. The panel is loaded into a
 * tab by AllBalancesPopupApplet.Rule_SwapAccountBalances through FillTab. OnInit runs
 * InitializeComponent, which attaches Page_Load, and then calls the base OnInit. Page_Load is
 * empty, so this class sets no values itself.
 */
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
    ///		Summary description for AccountBalances.
    /// </summary>
    public class AccountBalances : System.Web.UI.UserControl {
        /// <summary>
        /// Protected fields whose names match control ids in the markup are bound to those controls
        /// by ASP.NET, so renaming one here or in the markup alone breaks the binding.
        /// </summary>
        protected Welririx.UI.Web.Controls.GroupArea gaActiveBalance;
        protected Welririx.UI.Web.Controls.GroupArea gaPendingBalance;
        /// <summary>
        /// The aging edit boxes run from ebAgingCurrent through ebAging1 to ebAging4, with
        /// ebAgingTotal beneath them.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebAgingCurrent;
        protected Welririx.UI.Web.Controls.EditBox ebAging1;
        protected Welririx.UI.Web.Controls.EditBox ebAging2;
        protected Welririx.UI.Web.Controls.EditBox ebAging3;
        protected Welririx.UI.Web.Controls.EditBox ebAging4;
        protected Welririx.UI.Web.Controls.EditBox ebAgingTotal;
        protected Welririx.UI.Web.Controls.Label lblTotalAgingLine;
        protected Welririx.UI.Web.Controls.GroupArea gaDeposit;
        protected Welririx.UI.Web.Controls.GroupArea gaAccountBalance;
        /// <summary>
        /// The active balance edit boxes end in ebActiveTotal.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebActiveCurrent;
        protected Welririx.UI.Web.Controls.EditBox ebDelinquent;
        protected Welririx.UI.Web.Controls.EditBox ebPenalty;
        protected Welririx.UI.Web.Controls.EditBox ebAdjustment;
        protected Welririx.UI.Web.Controls.EditBox ebOverpayment;
        protected Welririx.UI.Web.Controls.EditBox ebUnpaidDeposit;
        protected Welririx.UI.Web.Controls.Label Label1;
        protected Welririx.UI.Web.Controls.EditBox ebActiveTotal;
        /// <summary>
        /// The pending balance edit boxes end in ebPendingTotal.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebDispute;
        protected Welririx.UI.Web.Controls.EditBox ebVariance;
        protected Welririx.UI.Web.Controls.EditBox ebArrangement;
        protected Welririx.UI.Web.Controls.EditBox ebCollection;
        protected Welririx.UI.Web.Controls.Label Label2;
        protected Welririx.UI.Web.Controls.EditBox ebLien;
        protected Welririx.UI.Web.Controls.EditBox ebBankruptcy;
        protected Welririx.UI.Web.Controls.EditBox ebPendingTotal;
        protected Welririx.UI.Web.Controls.Label Label3;
        /// <summary>
        /// The deposit edit boxes come first, then the account balance and minimum due boxes.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebPaidDeposit;
        protected Welririx.UI.Web.Controls.EditBox ebInterest;
        protected Welririx.UI.Web.Controls.EditBox ebDpositTotal;
        protected Welririx.UI.Web.Controls.EditBox ebAccountBalance;
        protected Welririx.UI.Web.Controls.EditBox ebMinDue;
        protected Welririx.UI.Web.Controls.GroupArea gaAgingBalance;
        


        private void Page_Load(object sender, System.EventArgs e) {
            // Put user code to initialize the page here
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent must run here, during Init, so that Page_Load is attached before the
        /// Load stage raises the event.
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
