/*
 * Declares the same set of balance controls as the comment page: aging buckets, active and pending
 * balances, deposit amounts and the overall account balance with minimum due, each shown in its
 * own group area. The code-behind holds no logic of its own. OnInit wires the empty Page_Load to
 * the Load event through InitializeComponent and then calls the base OnInit. Whatever these
 * controls show is set from outside this class.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;
using Welririx.Resources;




namespace Welririx.Billing
{
    /// <summary>
    ///		Summary description for BankruptcyDetailPage.
    /// </summary>
    public class BankruptcyDetailPage : System.Web.UI.UserControl
    {
        /// <summary>
        /// ASP.NET matches each protected field to the markup control with the identical ID. If the
        /// names differ, the field stays null. Keep the field names, including ebDpositTotal,
        /// exactly in step with the markup.
        /// </summary>
        protected Welririx.UI.Web.Controls.GroupArea gaActiveBalance;
        protected Welririx.UI.Web.Controls.GroupArea gaPendingBalance;
        protected Welririx.UI.Web.Controls.EditBox ebAgingCurrent;
        protected Welririx.UI.Web.Controls.EditBox ebAging1;
        protected Welririx.UI.Web.Controls.EditBox ebAging2;
        protected Welririx.UI.Web.Controls.EditBox ebAging3;
        protected Welririx.UI.Web.Controls.EditBox ebAging4;
        /// <summary>
        /// ebAgingTotal sits next to the bucket boxes, but no code here adds the buckets up. Its
        /// value comes from whoever fills the control.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebAgingTotal;
        protected Welririx.UI.Web.Controls.Label lblTotalAgingLine;
        protected Welririx.UI.Web.Controls.GroupArea gaDeposit;
        protected Welririx.UI.Web.Controls.GroupArea gaAccountBalance;
        protected Welririx.UI.Web.Controls.EditBox ebActiveCurrent;
        protected Welririx.UI.Web.Controls.EditBox ebDelinquent;
        protected Welririx.UI.Web.Controls.EditBox ebPenalty;
        protected Welririx.UI.Web.Controls.EditBox ebAdjustment;
        protected Welririx.UI.Web.Controls.EditBox ebOverpayment;
        protected Welririx.UI.Web.Controls.EditBox ebUnpaidDeposit;
        protected Welririx.UI.Web.Controls.Label Label1;
        protected Welririx.UI.Web.Controls.EditBox ebActiveTotal;
        protected Welririx.UI.Web.Controls.EditBox ebDispute;
        protected Welririx.UI.Web.Controls.EditBox ebVariance;
        protected Welririx.UI.Web.Controls.EditBox ebArrangement;
        protected Welririx.UI.Web.Controls.EditBox ebCollection;
        protected Welririx.UI.Web.Controls.Label Label2;
        protected Welririx.UI.Web.Controls.EditBox ebLien;
        /// <summary>
        /// ebBankruptcy is one of the pending-balance lines, alongside dispute, variance,
        /// arrangement, collection and lien.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebBankruptcy;
        protected Welririx.UI.Web.Controls.EditBox ebPendingTotal;
        protected Welririx.UI.Web.Controls.Label Label3;
        protected Welririx.UI.Web.Controls.EditBox ebPaidDeposit;
        protected Welririx.UI.Web.Controls.EditBox ebInterest;
        protected Welririx.UI.Web.Controls.EditBox ebDpositTotal;
        protected Welririx.UI.Web.Controls.EditBox ebAccountBalance;
        protected Welririx.UI.Web.Controls.EditBox ebMinDue;
        protected Welririx.UI.Web.Controls.GroupArea gaAgingBalance;

        #region Handlers

        /// <summary>
        /// Nothing is loaded here, so the control shows whatever values were assigned elsewhere.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
           
        }

        #endregion

        #region Web Form Designer generated code

        /// <summary>
        /// This call is required by the ASP.NET Web Form Designer.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // Load is raised later in the lifecycle, so the handler attached just above is in
            // place before it fires.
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
