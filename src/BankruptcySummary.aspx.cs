using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;

using Xml = System.Xml;

using Welririx.Core.Data;
using Welririx.Resources;

using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
    /// <summary>
    /// Summary description for BankruptcySummary.
    /// </summary>
    public class BankruptcySummary : Welririx.UI.Web.Controls.Page
    {
        /// <summary>
        /// Controls bound by name from the page markup.
        /// </summary>
        protected Welririx.UI.Web.Controls.NavigationBar navBarBankruptcy;

        protected Welririx.UI.Web.Controls.EditBox ebAccountNo;

        protected Welririx.UI.Web.Controls.GroupArea gaRecordBankruptcy;


        #region Handlers

        /// <summary>
        /// Empty load handler.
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
            // Load is wired before base.OnInit.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(Page_Load);
        }

        #endregion
    }
}
