using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
    /// <summary>
    /// Host page for the budget billing history view. Its data comes from
    /// BudgetBillingHistoryApplet through the controls declared below.
    /// </summary>
    public class BudgetBillingHistory : Welririx.UI.Web.Controls.Page
    {
        protected NavigationBar navBarBill;
        protected Grid grdBillLookup;
        protected EditBox ebAccountNo;
        protected EditBox ebCustomer;
        protected GroupArea gaAccountInfo;
        protected Welririx.Property.AddressControl AddressControl1;
        protected GroupArea gaLogGrid;

        private void Page_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// InitializeComponent must run before base.OnInit so that Page_Load is hooked up before
        /// the page lifecycle continues.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        
    }
}
