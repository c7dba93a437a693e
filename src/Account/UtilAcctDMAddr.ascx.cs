namespace Welririx.BillingAccount
{
/// <summary>
/// Code-behind for the address tab that DMTabUtilAcctAddr loads. The applet fills its spbDMUtilAddr
/// box with the balance table.
/// </summary>
public class UtilAcctDMAddr : System.Web.UI.UserControl
        {
        protected Welririx.UI.Web.Controls.GroupBox gbUtilAddrDMTab;
        /// <summary>
        /// The control ID must stay "spbDMUtilAddr", because the applet finds it with FindControl
        /// by that exact string and skips rendering if it is not found.
        /// </summary>
        protected Welririx.UI.Web.Controls.SubProcessBox spbDMUtilAddr;

        /// <summary>
        /// This method handles the Page.Load event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
                {

                }


        /// <summary>
        /// This method handles the page Init event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(System.EventArgs e)
                {
                // The Load handler is wired here, during Init, so that it is attached before the
                // Load event fires.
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
        }
}
