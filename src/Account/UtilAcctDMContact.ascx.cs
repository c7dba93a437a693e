namespace Welririx.BillingAccount
{
using Welririx.UI.Web;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
/// Code-behind for the contact tab that DMTabUtilAcctContact loads into the page.
/// </summary>
public abstract class UtilAcctDMContact: System.Web.UI.UserControl
      {
      /// <summary>
      /// The ID must stay "spbDMUtilContact", because the applet locates it with FindControl by
      /// this string and drops the HTML if it is missing.
      /// </summary>
      protected Welririx.UI.Web.Controls.SubProcessBox spbDMUtilContact;
      /// <summary>
      /// The applet never looks this box up, so it receives no balance content from it.
      /// </summary>
      protected Welririx.UI.Web.Controls.SubProcessBox SubProcessBox1;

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
            // The Load handler is wired during Init, so it is in place before the Load event is
            // raised.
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
