/*
 * Declares the server controls of the surety bond popup page that ManageSuretyBondApplet opens as
 * a modal window. These are edit boxes for the bond's fields, a contact container, a navigation
 * bar, and save and close buttons. Page_Load is empty.
 */
namespace Welririx.Billing
{
    using System;
    using System.Web.UI;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;

    public class ManageSuretyBond : Welririx.UI.Web.Controls.Page
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        /// 
        #region Control Declarations

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected GroupArea GroupArea1;
        protected EditBox ebAccountNumber;
        protected EditBox ebPolicyNumber;
        protected EditBox ebEffectiveDate;
        protected EditBox ebCollectedAmount;
        protected EditBox ebPolicyAmount;
        protected EditBox ebExpiryDate;
        protected EditBox ebCollectedOn;
        protected Label lblContact;
        /// <summary>
        /// ManageSuretyBondApplet.InitialLoad finds this container by the ID "uccContact" to mark
        /// the contact fields as required.
        /// </summary>
        protected UserControlContainer uccContact;
        protected NavigationBar NavigationBar1;
        protected Button btnSave;
        protected Button btnSpace;
        protected Button btnClose;

        #endregion Control Declarations

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
