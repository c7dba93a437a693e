using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
    /// <summary>
    /// Host page for the bulk account update modal. The logic is in BulkUpdateAccountApplet.
    /// </summary>
    public class BulkUpdateAccount : Welririx.UI.Web.Controls.Page
    {
        private void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so that Page_Load is attached.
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
