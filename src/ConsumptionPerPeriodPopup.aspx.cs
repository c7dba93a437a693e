using System;
using Welririx.UI.Web.Controls;
using Welririx.Property;

namespace Welririx.Billing
{
	/// <summary>
	/// Page behind the per-period readings popup; it only declares controls, and the applet sets
	/// the month and service labels.
	/// </summary>
	public class ConsumptionPerPeriodPopup : Page
	{
        #region Control Declarations
        protected NavigationBar navBarBill;
        protected GroupArea gaAccountInfo;
        protected GridColumn gcDisplayID;
        protected Grid grdDisplayReadings;
        protected GridColumn gcConsumption;
        protected GridColumn gcReadingDate;
        protected GridColumn gcReading;
        protected TextTemplate ttService;
        protected TextTemplate ttMonth;
        protected GroupArea gaLogGrid;
        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            
        }

        /// <summary>
        /// InitializeComponent must run before base.OnInit so Page_Load is attached before the
        /// page's load stage.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);

        }

        private void ebAccountNo_TextChanged(object sender, EventArgs e)
        {

        }
        
    }
}
