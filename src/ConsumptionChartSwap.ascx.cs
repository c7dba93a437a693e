using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>
    ///		Summary description for Consumption History Graph.
    /// </summary>
    public class ConsumptionChartSwap : System.Web.UI.UserControl
    {
        /// <summary>
        /// Chart group and chart control bound by name from the markup.
        /// </summary>
        protected Welririx.UI.Web.Controls.GroupArea gaConsumptionChart;
        protected Welririx.UI.Web.Controls.ChartControl chtConsumption;

        #region Handlers

        /// <summary>
        /// Empty handler.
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
