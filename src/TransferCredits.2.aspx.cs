/*
 * Declares a credit transfer panel: a group area, a drop-down for the bill type that credit is
 * reallocated to, and an unpaid amount box.
 */
namespace Welririx.Billing {
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Resources;

    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;
    using Welririx.Core.Data;
    using Welririx.Core.Business;
    using Welririx.Core;

    /// <summary>
    ///		Summary description for TransferCreditsBillType.
    /// </summary>
    public class TransferCreditsBillType : System.Web.UI.UserControl {
        protected Welririx.UI.Web.Controls.GroupArea gaTransferCredits;
        protected Welririx.UI.Web.Controls.DropDownBox ddbReAllocateCreditToBillType;
        protected Welririx.UI.Web.Controls.EditBox ebUnpaidAmount;
        
        /// <summary>
        /// This class has no OnInit or InitializeComponent that attaches this handler.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e) {
            // Put user code to initialize the page here
        }

    }
}
