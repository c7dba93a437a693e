namespace Welririx.Billing
{
    using System;
    using Welririx.UI.Web.Controls;
    using System.Web.UI;

    /// <summary>
    /// User control holding the trade waste group area and a link to view all records; it has no
    /// logic of its own.
    /// </summary>
    public class TradeWasteSwap : System.Web.UI.UserControl
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        /// 
        protected Welririx.UI.Web.Controls.GroupArea gaTradeWaste;
        protected Welririx.UI.Web.Controls.TextTemplate ttViewAllUTradeWasteLink;

        private void Page_Load(object sender, EventArgs e)
        {
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Wires Page_Load before the base OnInit, as in the other designer-generated pages.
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
