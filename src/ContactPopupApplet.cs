using System;
using System.Collections;
using Welririx.UI.Web.Controls;

using ADO = Welririx.Core.Data;
using BCS = Welririx.Core.Business;


using HCS = Welririx.Core.ServerApplication;
using UI = Welririx.UI.Web.Controls;

using EAN = Welririx.Resources;
using PR = Welririx.Property;

using Welririx.Core.Data;

using Res = Welririx.Resources;

using Welririx.Core;
using Welririx.Core.Business;






namespace Welririx.Billing
{
	/// <summary>
	/// Server-browser compliant implementation of the ContactPopupApplet.
	/// Inherits from VisualApplet which provides default
	/// implementation of virtual members.
	/// </summary>
	public class ContactPopupApplet : Welririx.UI.Web.ChildVisualApplet
	{        
        #region Constants

        /// <summary>
        /// Constant declaring the product family for the component collection.
        /// </summary>
        private const string m_sProductFamily = "Billing";

        /// <summary>
        /// Constant holding the moniker of the account service.
        /// </summary>
        private const string m_ServiceMoniker = "Welririx.Billing.AccountService";

        /// <summary>
        /// Constant holding the component name in the comp list.
        /// </summary>
        private const string m_Service = "AccountService";

        /// <summary>
        /// Component IDs that InitView and InitObjects use to share the account and its contacts
        /// through CompList.
        /// </summary>
        private const string m_ACCOUNTMoniker = "Welririx.Billing.Account";
        private const string m_ACCOUNT = "Account";
       
        private const string m_CONTACTMoniker = "Welririx.Resources.Contact";
        private const string m_CONTACT = "Contact";

        private const string m_CONTACTCOLLECTIONMoniker = "Welririx.Resources.ContactCollection";
        private const string m_CONTACTCOLLECTION = "ContactCollection";

        #endregion

        #region Result Codes
        /// <summary>
        /// Result codes specific to this applet.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NULLComponentInCompList = 0;

            public const long FAILEDOperation = 1;

        }

     #endregion

        #region Laucher

        /// <summary>
        /// Provides the URL that corresponds to this applet's front-end GUI.
        /// </summary>
        protected override string PageUrl
        {
            get
            {
                return PagePath + "/ContactPopup.aspx";
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ContactPopupApplet()
            : base()
        {
        }

        #endregion        

        #region View Interface

        #region State Management

        /// <summary>
        /// Cleanup key items before state is unloaded.  Always call
        /// base at the end of your custom logic.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            // Base should be called last
            base.CleanUpStateSettings();
        }
        #endregion        

        #region Settings Initializers

        /// <summary>
        /// Loads the account and gathers its contacts. With no contacts, the popup is skipped and
        /// the parent's OnCloseContactPopup is called directly.
        /// </summary>
        public Welririx.Core.Result InitView(int iAcctKey)
        {
            Core.Result res = Core.Result.Success;

            bool empty = false;
            //dlgate parent delegate for service object
            Welririx.UI.Web.VisualDelegate dlgate = this.ParentDelegate;
            // The load result is not checked, so an account that fails to load still reaches
            // InitObjects.
            IAccount account = HCS.NewComponent(m_ACCOUNTMoniker, CurrentUser) as IAccount;
            account.AccountKey = iAcctKey;
            account.LoadByKey();
            CompList.Add(account, m_ACCOUNT);
            res += InitObjects(out empty);
            
            // open the modal screen for contact selection
            if (res.IsSuccess && account != null)
            {
                // Opens the modal window only when the account has at least one contact.
                if (!empty)
                {
                    res += OpenModalWindow(this.PageUrl, 900, 636, "Select Account Contact for Service Request");                 
                }
                else //no service address is available, continue without displaying contact window
                {
                    //callback with affirmative to account 
                    Welririx.UI.Web.VisualApplet.CallEventProc(dlgate.AppletID, dlgate.Moniker, "OnCloseContactPopup", this.VContext.Data, null, this.VContext.Page, null, 0);
                }
            }

            else
                res += new Core.Result(this, ResultCodesApplet.FAILEDOperation, Core.ResultSeverity.Error, "Initial Load failed in loading responsible party contacts.");

            return res;
        }

        /// <summary>
        /// Loads the default values prior to loading resource messages
        /// </summary>
        /// <returns></returns>
        protected override Core.Result InitialLoad()
        {
            Core.Result res = Core.Result.Success;

            // Base should be called first
            res += base.InitialLoad();

            if (res.IsSuccess)
            {
                // Add text values
                res += SetViewTabTitle("Account Contact Popup");
            }
            else
                res += new Core.Result(this, ResultCodesApplet.FAILEDOperation, Core.ResultSeverity.Error, "Initial Load failed.");

            return res;
        }

        /// <summary>
        /// Copies each account contact into a Contacts collection for the grid. b_empty is true
        /// when the account has none, and the collection is then not registered.
        /// </summary>
        private Core.Result InitObjects(out bool b_empty)
        {
            b_empty = false;

            Core.Result res = Core.Result.Success;

            IAccount account = (IAccount)CompList.GetByID(m_ACCOUNT);
            //==== Retrieve responsible party contacts and initialized it on comp list for displaying in grid
            Res.IContactCollection contacts = HCS.NewComponent(m_CONTACTCOLLECTIONMoniker, CurrentUser) as Welririx.Resources.IContactCollection;

            if (account.Contacts.Count > 0)
            {
                foreach (IAccountContact acctcontact in account.Contacts)
                {
                    contacts.Add(acctcontact.Contact);
                }

                CompList.Add(contacts, m_CONTACTCOLLECTION);
            }
            else
            {
                // set flag to bypass the contact window is no responsible parties are available
                b_empty = true;
            }


            return res;
        }

        #endregion

        #region Applet Event Handlers

        /// <summary>
        /// Triggered when user clicks next, returns the selected contact key.
        /// </summary>
        public void OnClickNext()
        {
            // Selection comes from the grid state posted under the decorated grid name.
            object state = GetControlValue(GetDecoratedName("grdContactList"));
            GridState stateObj = (GridState)state;
            int contactkey = NullDefault.IntDefault;

            if (stateObj != null)
            {
                System.Collections.Hashtable hash = new System.Collections.Hashtable();
                hash = stateObj.GetSelectedList();

                // With no selection the user is prompted; no value is returned until Next or Skip.
                if (hash.Count > 0)
                {
                    System.Collections.IDictionaryEnumerator ienum = hash.GetEnumerator();
                    while (ienum.MoveNext())
                    {
                        contactkey = Welririx.Core.Converter.CastToInt(ienum.Key);
                        // Only keys above 1 close the view. The view returns the last qualifying
                        // key, and a selection of 0 or 1 keeps the window open.
                        if (contactkey > 1)
                            this.CloseModalView(true, contactkey);
                    }

                }
                else
                    this.OpenMessageBox("A contact record must be selected or press SKIP to proceed.");
            }
        }

        /// <summary>
        /// Close values: 0 means skip with no contact, -1 means cancel, and a positive number is a
        /// contact key.
        /// </summary>
        public void OnClickSkip()
        {
            this.CloseModalView(true, 0);
        }

        public void OnClickCancel()
        {
            this.CloseModalView(true, -1);
        }

        #endregion
        #endregion
    }
}
