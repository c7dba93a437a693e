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
    using Welririx.Core;

    /// <summary>
    /// Summary description for UtilityAccountContactsInformation.
    /// </summary>
    public class UtilityAccountContactsInformation : System.Web.UI.UserControl {
        /// <summary>
        /// Protected fields are bound by name to controls in the markup, so renaming one here
        /// requires the same change in the markup.
        /// </summary>
        protected Welririx.UI.Web.Controls.GroupArea GroupArea1;
        protected Welririx.UI.Web.Controls.TextTemplate ttAccountContacts;
        protected Welririx.UI.Web.Controls.GroupArea gaAccountContacts;

        private void Page_Load(object sender, System.EventArgs e) {

        }

        #region Web Form Designer generated code
        /// <summary>
        /// Designer wiring runs before base.OnInit so the Load handler is attached before the
        /// control's lifecycle continues.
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
