using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;
    using Welririx.Resources;

    /// <summary>
    /// AccountInformationViewerApplet allows the user to view current utility information about an account.
    /// This includes Account, Identity and Account Values on the Profile Tab; Bills, Payments,
    /// Adjustments and Services on the Transactions Tab; Meters and Summary which shows Aging,
    /// Balance, Meter List, Billing, Adjustments, and a view of the Previous Searches.
    /// 
    /// This applet used to inherit from a custom applet class whose name is "TabInfoViewerApplet".
    /// As part of version convergence R82 related changes, it now inherits from a Core provided
    /// "InfoViewerApplet" class.
    /// </summary>
    public partial class AccountInformationViewerApplet : InfoViewerApplet
    {
        /// <summary>
        /// Swaps the blank view with the account information viewer
        /// </summary>
        /// <param name="addrKey">The address key.</param>
        /// <returns>Welririx.Core.Result representing the success or failure of the operation. If the result fails,
        /// then the error raised is part of the result.</returns>
        private Result SwapBlankAccountView(IAccount searchAccount, IAccount viewAccount, int addrKey, int identityKey)
        {
            Result ret = Result.Success;
            // Paging buttons are disabled first because the blank view has no current record to
            // move from.
            ret += DisableNavigationBarButtons(true);

            if (ret.IsSuccess)
            {
                // Each later step runs only if all earlier ones succeeded. A failed swap leaves
                // the link visibility untouched.
                ret += this.SwapView("uccInformationSwap", PagePath + "/AccountInformationViewerBlank.ascx");
            }

            if (ret.IsSuccess)
            {
                int ownerNumAtAddress = 0;
                int tenantNumAtAddress = 0;
                // Default to one owner at an address, if this info cannot be found, then a single owner
                // is a reasonable default
                ret += searchAccount.GetMaxOwnersAndTenantsAtAddress(searchAccount.Address.AddressKey, out ownerNumAtAddress, out tenantNumAtAddress);

                TextTemplate tt = FindControl<TextTemplate>("ttCreateAccountAtAddress");
                if (tt != null)
                {
                    // The label depends on how many owners and tenants the address can hold. If
                    // both maxima are 1 or less, the owner-only text is used. For example, owners
                    // 2 and tenants 1 gives "NewOwnerOrTenantAccount". If the lookup leaves both
                    // counts at 0, the owner-only text is used.
                    tt.Labels[0].Text = LoadLocalString(ownerNumAtAddress <= 1 && tenantNumAtAddress <= 1 ? "NewOwnerAccount" : "NewOwnerOrTenantAccount");
                }

                // The create-at-address links appear only when the search was by address alone:
                // the address key is above 1 and the search has no account number and no customer.
                // Keys of 1 or below are treated as no address.
                if (addrKey > 1 && searchAccount.Number.Length == 0 && searchAccount.Customer.Length == 0)
                {
                    // make the controls visible IIF the user is logged into this householdowner's licensee/cert
                    if (CurrentUser.HasPurchasedServerLicense(UtilityBillingLicense) || CurrentUser.HasPurchasedServerLicense(CDRBillingLicense))
                    {
                        // The builder link is shown only after the owner link was shown
                        // successfully. Both links depend on the same licence check, so they are
                        // always visible or hidden together.
                        ret += ShowControl("ttCreateAccountAtAddress", true);
                        if (ret.IsSuccess)
                        {
                            ret += ShowControl("ttCreateBuilderAccountAtAddress", true);
                        }
                    }
                    else
                    {
                        // Without either billing licence, both address links are hidden, even for
                        // an address-only search.
                        ret += ShowControl("ttCreateAccountAtAddress", false);
                        if (ret.IsSuccess)
                        {
                            ret += ShowControl("ttCreateBuilderAccountAtAddress", false);
                        }
                    }
                }
                else
                {
                    // Any search with a number, a customer or no usable address hides both address
                    // links.
                    ret += ShowControl("ttCreateAccountAtAddress", false);
                    if (ret.IsSuccess)
                    {
                        ret += ShowControl("ttCreateBuilderAccountAtAddress", false);
                    }
                }

                // If the account number is empty and identitykey > 1 and addresskey <= 1 then show textTemplate
                // else hide it.

                if (addrKey <= 1 && identityKey > 1 && searchAccount.Number.Length == 0 && searchAccount.Customer.Length == 0)
                {
                    // make the controls visible IIF the user is logged into licensee's licensee
                    if (CurrentUser.HasPurchasedServerLicense(CDRBillingLicense))
                    {
                        // Only the CDR billing licence enables account creation from an identity.
                        // The utility billing licence alone does not.
                        ret += ShowControl("ttCreateAccountAtIdentity", true);
                    }
                    else
                    {
                        ret += ShowControl("ttCreateAccountAtIdentity", false);
                    }
                }
                else
                {
                    ret += ShowControl("ttCreateAccountAtIdentity", false);
                }
            }

            if (ret.IsSuccess)
            {
                // The view account is cleared last and only when every earlier step succeeded. The
                // blank view then shows no data left over from the previously displayed account.
                ret += viewAccount.Clear();
            }

            return ret;
        }

        /// <summary>
        /// Method to handle when the Previous ("<") icon is clicked, this displays the Account
        /// of the previous object in the Account Collection on the UI.
        /// </summary>
        /// <returns>Welririx.Core.Result</returns>
        public Result OnViewPrevious()
        {
            Result ret = Result.Success;

            // Applet components are reset to defaults before a different record is loaded into
            // them.
            SetDefaultAppletSates();

            // At index 0 there is no previous record, so the first-record message is shown
            // instead.
            if (CurrentIndex > 0)
            {
                IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;
                IAccountCollection accounts = CompList.GetByID(m_COMPID_AccountCollection) as IAccountCollection;

                if (account != null && accounts != null)
                {
                    account.Clear();
                    // Pre-decrement moves to the previous record before reading it. For example,
                    // index 1 loads item 0 and then disables Previous.
                    account.PrimaryKey = accounts[--CurrentIndex].PrimaryKey;
                    account.LoadByKey();
                    if (ret.IsSuccess)
                    {
                        // Related components are loaded before the view swap and the tab set-up,
                        // so the swapped view and tabs work from the newly loaded account.
                        ret += LoadOtherComponents();
                    }

                    if (ret.IsSuccess)
                    {
                        // This chain stops at the first failing step. Later steps such as
                        // LoadTabPage are skipped once ret fails.
                        ret += this.SwapView("uccInformationSwap", PagePath + "/AccountInformationViewerSwap.ascx");
                    }
                    if (ret.IsSuccess)
                    {
                        ret += SetCustomTabVisibility();
                    }
                    if (ret.IsSuccess)
                    {
                        ret += SetMaintenanceTabVisibility();
                    }
                    if (ret.IsSuccess)
                    {
                        ret += SetInformationGroupBoxTitle(true);
                    }
                    if (ret.IsSuccess)
                    {
                        ret += LoadTabPage();
                    }

                    // After moving back there is always a later record, so Next is re-enabled
                    // unconditionally.
                    DisableNextButton(false);

                    if (CurrentIndex == 0)
                        DisablePreviousButton(true);
                }
                else
                    ret = new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Severe, "Component was null in OnSearchApplication.");
            }
            else
                ret += DisplayMessage(m_MsgId_FirstRecord);

            return ret;
        }

        /// <summary>
        /// Method to handle when the Next (">") icon is clicked, this displays the Account of
        /// the next object in the Account Collection on the UI.
        /// </summary>
        /// <returns>Welririx.Core.Result</returns>
        public Result OnViewNext()
        {
            Result ret = Result.Success;

            // Applet components are reset to defaults before a different record is loaded into
            // them.
            SetDefaultAppletSates();

            IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;
            IAccountCollection accounts = CompList.GetByID(m_COMPID_AccountCollection) as IAccountCollection;
            if (account != null && accounts != null)
            {

                // The last valid index is Count - 1. With an empty collection that bound is -1, so
                // the last-record message is shown instead.
                if (CurrentIndex < accounts.Count - 1)
                {
                    account.Clear();
                    // Pre-increment moves forward before reading. For example, with Count 3, index
                    // 1 becomes 2, and 2 + 1 == 3 then disables Next.
                    account.PrimaryKey = accounts[++CurrentIndex].PrimaryKey;
                    account.LoadByKey();

                    if (ret.IsSuccess)
                    {
                        ret += LoadOtherComponents();
                    }
                    if (ret.IsSuccess)
                    {
                        ret += this.SwapView("uccInformationSwap", PagePath + "/AccountInformationViewerSwap.ascx");
                    }
                    if (ret.IsSuccess)
                    {
                        ret += SetCustomTabVisibility();
                    }
                    if (ret.IsSuccess)
                    {
                        ret += SetMaintenanceTabVisibility();
                    }
                    if (ret.IsSuccess)
                    {
                        ret += SetInformationGroupBoxTitle(true);
                    }
                    if (ret.IsSuccess)
                    {
                        ret += LoadTabPage();
                    }

                    // Moving forward always leaves an earlier record, so Previous is re-enabled.
                    DisablePreviousButton(false);

                    if (CurrentIndex + 1 == accounts.Count)
                        DisableNextButton(true);
                }
                else
                    ret += DisplayMessage(m_MsgId_LastRecord);
            }
            else
                ret = new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Severe, "Component was null in OnSearchApplication.");
            return ret;
        }

        #region Events Handler
        /// <summary>
        /// Clears search criteria in UI, sets all components inside the applet container
        /// to defaults, and clears the data grid containing the search results. This is 
        /// an event handler for Clear button.
        /// </summary>
        /// <returns>Success if components found, else Error object containing information
        /// about whether result failed or not.</returns>
        public Result OnClear()
        {
            Result ret = Result.Success;

            IAccount searchAcc = CompList.GetByID(m_COMPID_AccountSearch) as IAccount;
            IAccount viewAcc = CompList.GetByID(m_COMPID_AccountView) as IAccount;
            IAccountCollection collAcc = CompList.GetByID(m_COMPID_AccountCollection) as IAccountCollection;

            // loop through Components in ComponentList, set to default their Values and reset SQLActionType
            SetDefaultAppletSates();

            // refresh the page
            ret += SetViewPage(PageUrl, false);

            // If any of the three components is missing, the object clearing is skipped. The child
            // address applet is still cleared below.
            if (ret.IsSuccess && searchAcc != null && viewAcc != null && collAcc != null)
            {
                ret += DisableNavigationBarButtons(true);
                if (ret.IsSuccess)
                {
                    // clear the objects
                    viewAcc.Clear();
                    searchAcc.Clear();
                    collAcc.Clear();
                }

                // refresh the search text
                if (ret.IsSuccess)
                {
                    ret += SetSearchText();
                }
            }
            if (ret.IsSuccess)
            {
                // The address applet is an optional child. When it is not present, nothing is
                // cleared there.
                VisualDelegate del = FindChild("Welririx.Property.AddressFullApplet");
                if (del != null)
                {
                    ret += VisualApplet.CallEventProc(del.AppletID, del.Moniker, "ClearAddress", VContext.Data, null, VContext.Page);
                }
            }
            return ret;
        }

        /// <summary>
        /// Occurs when <Review Address> link is clicked. Retrieve the Address Key from 
        /// Account, then call AddressViewerApplet to view the account address.
        /// </summary>
        /// <returns>Success or Error object containing information of success or not.</returns>
        public Result OnClickReviewAddress()
        {
            Result ret = Result.Success;

            IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;
            // The view account is dereferenced without a null check, so it must be present in the
            // component list.
            int addrKey = account.Address.AddressKey;
            ret += CallChildApplet("Welririx.Property.AddressViewerApplet", null, addrKey);
            return ret;
        }
        #endregion

        #region Dummy event handlers to fire the wire up operation
        /// <summary>
        /// This function is for firing the load operation.
        /// </summary>
        /// <returns></returns>
        public Result DummyFillMethod()
        {
            // This does nothing and always succeeds. It exists only so the load operation has a
            // handler to wire to.
            Result ret = Result.Success;
            return ret;
        }

        #endregion

        #region Events Handler
        /// <summary>
        /// Called to save the Utility Info Summary Tab index when selected
        /// </summary>
        /// <returns></returns>
        public Result OnSelectSummaryTab()
        {
            Result ret = Result.Success;

            // Tab indexes are 0 Summary/Status, 1 Profile, 2 Transactions, 3 Delinquency, 4 Custom
            // and 5 Maintenance. They must match the numbers used by LoadTabComponents and
            // SaveStateValue in the Rule methods. The state value is unboxed to int, so it must
            // already hold an int. State is written only when the index actually changes.
            if (((int)GetStateValue(m_CurrUtilInfoTabIndex)).CompareTo(0) != 0)
                this.SaveStateValue(m_CurrUtilInfoTabIndex, 0);

            return ret;
        }

        /// <summary>
        /// Called to save the Utility Info Profile Tab index when selected.
        /// </summary>
        /// <returns></returns>
        public Result OnSelectProfileTab()
        {
            Result ret = Result.Success;

            // Profile is index 1. The state is saved only when it differs.
            if (((int)GetStateValue(m_CurrUtilInfoTabIndex)).CompareTo(1) != 0)
                this.SaveStateValue(m_CurrUtilInfoTabIndex, 1);

            return ret;
        }

        /// <summary>
        /// Called to save the Utility Info Transactions Tab index when selected.
        /// </summary>
        /// <returns></returns>
        public Result OnSelectTransactionsTab()
        {
            Result ret = Result.Success;

            // Transactions is index 2. The state is saved only when it differs.
            if (((int)GetStateValue(m_CurrUtilInfoTabIndex)).CompareTo(2) != 0)
                this.SaveStateValue(m_CurrUtilInfoTabIndex, 2);

            return ret;
        }

        /// <summary>
        /// Called to save the Utility Info Delinquency Tab when selected.
        /// </summary>
        /// <returns></returns>
        public Result OnSelectDelinquencyTab()
        {
            Result ret = Result.Success;

            // Delinquency is index 3. The state is saved only when it differs.
            if (((int)GetStateValue(m_CurrUtilInfoTabIndex)).CompareTo(3) != 0)
                this.SaveStateValue(m_CurrUtilInfoTabIndex, 3);

            return ret;
        }

        /// <summary>
        /// Called to save the Utility Info Custom Tab when selected.
        /// </summary>
        /// <returns></returns>
        public Result OnSelectCustomTab()
        {
            Result ret = Result.Success;

            // Custom is index 4. The state is saved only when it differs.
            if (((int)GetStateValue(m_CurrUtilInfoTabIndex)).CompareTo(4) != 0)
                this.SaveStateValue(m_CurrUtilInfoTabIndex, 4);

            return ret;
        }

        /// <summary>
        /// Called to save the Utility Info Maintenance Tab when selected.
        /// </summary>
        /// <returns></returns>
        public Result OnSelectMaintenanceTab()
        {
            Result ret = Result.Success;

            // Maintenance is index 5. The state is saved only when it differs.
            if (((int)GetStateValue(m_CurrUtilInfoTabIndex)).CompareTo(5) != 0)
                this.SaveStateValue(m_CurrUtilInfoTabIndex, 5);

            return ret;
        }
        #endregion

        #region Rule Methods
        /// <summary>
        /// Fills Utility Info Summary Tab Page with content from backend Text component.
        /// </summary>
        /// <returns>Welririx.Core.Result object with value on whether query is successful or not.</returns>
        public Result Rule_swpStatus(params object[] keys)
        {
            Result ret = Result.Success;

            if (ret.IsSuccess)
            {
                ret += LoadTabComponents(0);
            }

            // FillTab's result is assigned rather than added, so only the fill and later steps
            // decide whether the status tab set-up and index save happen.
            ret = FillTab(VContext.SourceID, (string)keys[0], PagePath + "/AccountInformationViewerStatus.ascx");

            if (ret.IsSuccess)
            {
                ret += InitStatusTab();
            }
            if (ret.IsSuccess)
            {
                // The current tab index is recorded only after the tab rendered successfully.
                SaveStateValue(m_CurrUtilInfoTabIndex, 0);
            }

            return ret;
        }

        /// <summary>
        /// Fills Utility Info Profile Tab with content from Account, Identity and Account 
        /// Values where returning back to this Tab after switch to another Tab.
        /// </summary>
        /// <returns>Welririx.Core.Result object with value on whether query is successful or not.</returns>
        public Result Rule_swpProfile(params object[] keys)
        {
            Result ret = Result.Success;

            IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;

            if (ret.IsSuccess)
            {
                // keys[0] is cast to string below, so callers must pass the tab key as the first
                // argument.
                ret += LoadTabComponents(1);
            }

            ret += FillTab(VContext.SourceID, (string)keys[0], PagePath + "/AccountInformationViewerProfile.ascx");
            if (ret.IsSuccess)
            {
                GroupArea gaProfileMain = (GroupArea)FindControl(GetDecoratedName("gaProfileMain"));

                if (gaProfileMain != null)
                {
                    // one group area is created for each "object" on the tab (account, account values [2 tabs are combined into 1 for now], contacts)
                    DynamicGUI profileRenderer = new DynamicGUI(gaProfileMain);

                    // Render Account GroupArea
                    bool bisProfileAccount = (bool)GetStateValue(m_ProfileAccount_Changed);
                    // When the cached object is missing or of another type, the "as" cast leaves
                    // retAccount null.
                    ColorGroupArea retAccount = new ColorGroupArea();
                    if (bisProfileAccount)
                    {
                        // reader the Account infomation
                        retAccount = RenderProfile_Account(account, gaProfileMain.Page);
                    }
                    else
                    {
                        // use the object saved as the state value
                        retAccount = GetStateValue(m_ProfileAccount_Obj) as ColorGroupArea;
                    }
                    // Group areas are added in a fixed order: account, contacts, account values,
                    // then attachments. This order is the order they appear on the tab.
                    ret += profileRenderer.AddColorGroupArea(retAccount);

                    // Render Contact GroupArea
                    if (ret.IsSuccess)
                    {
                        bool bisProfileContacts = (bool)GetStateValue(m_ProfileContacts_changed);
                        ColorGroupArea retContact = new ColorGroupArea();
                        if (bisProfileContacts)
                        {
                            retContact = RenderProfile_AccountContact(account);
                        }
                        else
                        {
                            retContact = GetStateValue(m_ProfileContacts_Obj) as ColorGroupArea;
                        }
                        ret += profileRenderer.AddColorGroupArea(retContact);
                    }

                    // Render AccountValues GroupArea
                    if (ret.IsSuccess)
                    {
                        bool bisProfileAccValues = (bool)GetStateValue(m_ProfileAccountValues_Changed);
                        ColorGroupArea retAccValues = new ColorGroupArea();
                        if (bisProfileAccValues)
                        {
                            retAccValues = RenderProfile_AccountValues(account);
                        }
                        else
                        {
                            retAccValues = GetStateValue(m_ProfileAccountValues_Obj) as ColorGroupArea;
                        }

                        // Check if there are Account Values
                        bool bEmptyBox = (bool)GetStateValue(m_bEmptyBox);
                        if (!bEmptyBox)
                        {
                            ret += profileRenderer.AddColorGroupArea(retAccValues);
                        }
                    }

                    // Render Attachments GroupArea
                    if (ret.IsSuccess)
                    {
                        bool bisProfileAttachments = (bool)GetStateValue(m_ProfileAttachments_Changed);
                        ColorGroupArea retAttachments = new ColorGroupArea();
                        if (bisProfileAttachments)
                        {
                            retAttachments = RenderProfile_Attachments(account);
                        }
                        else
                        {
                            retAttachments = GetStateValue(m_ProfileAttachments_Obj) as ColorGroupArea;
                        }
                        ret += profileRenderer.AddColorGroupArea(retAttachments);
                    }
                }
                else
                    ret = new Result(this, CustomCodes.ControlNotFound, ResultSeverity.Severe, " gaProfileMain was found in Rule_swProfile().");


                if (ret.IsSuccess)
                    this.SaveStateValue(m_CurrUtilInfoTabIndex, 1);

                if (ret.IsSuccess)
                {
                    // initiate Post operation for auto-completion control
                    InitiateAutoCompleteSetup(gaProfileMain);
                }
            }
            return ret;
        }

        /// <summary>
        /// Fills Utility Info Transactions Tab with content from Bill History, Payment History,
        /// Adjustment History, Service History.
        /// </summary>
        /// <returns></returns>
        public Result Rule_swpTransactions(params object[] keys)
        {
            Result ret = Result.Success;
            if (ret.IsSuccess)
            {
                ret += LoadTabComponents(2);
            }
            ret = FillTab(VContext.SourceID, (string)keys[0], PagePath + "/AccountInformationViewerTransactions.ascx");

            if (ret.IsSuccess)
            {
                ret += RenderDynamicallyTransactionsTab();
            }

            if (ret.IsSuccess)
            {
                this.SaveStateValue(m_CurrUtilInfoTabIndex, 2);
            }
            return ret;
        }

        /// <summary>
        /// Fills Account Level Delinquency Tab with content from Account Delinquency.
        /// </summary>
        /// <returns></returns>
        public Result Rule_swpDelinquency(params object[] keys)
        {
            Result ret = Result.Success;

            if (ret.IsSuccess)
            {
                ret += LoadTabComponents(3);
            }

            ret = FillTab(VContext.SourceID, (string)keys[0], PagePath + "/AccountInformationViewerDelinquency.ascx");

            // Manage Account Access required to see action buttons
            if (CurrentUser.HasAccess(accid_ManageAccount_Update))
            {
                if (ret.IsSuccess)
                {
                    ret += AddDelinquencyActionCommandsButton();
                }
                if (ret.IsSuccess)
                {
                    ret += AddCollectionActionCommandsButton();
                }
                if (ret.IsSuccess)
                {
                    ret += AddLienActionCommandsButton();
                }
            }

            // Load grid values
            if (ret.IsSuccess)
            {
                // Account Delinquency
                Grid gdAccountDelinquency = FindControl("gdAccountDelinquency") as Grid;
                // A missing grid replaces ret with a Severe result. The remaining grids are still
                // attempted, because each later step does not check ret.
                if (gdAccountDelinquency != null)
                {
                    ret += LoadAccountDelinquencyGrid(gdAccountDelinquency);
                }
                else
                    ret = new Result(this, CustomCodes.ControlNotFound, ResultSeverity.Severe, " gdAcctDelinquency not found in Rule_swpDelinquency().");

                // Account Collection
                Grid gdAccountCollection = FindControl("gdAccountCollection") as Grid;
                if (gdAccountCollection != null)
                {
                    ret += LoadAccountCollectionGrid(gdAccountCollection);
                }
                else
                    ret = new Result(this, CustomCodes.ControlNotFound, ResultSeverity.Severe, " gdAccountCollection not found in Rule_swpDelinquency().");

                // Collection History
                Grid gdCollectionHist = FindControl("gdCollectionHistory") as Grid;
                if (gdCollectionHist != null)
                {
                    ret += LoadgdCollectionsHistoryGrid(gdCollectionHist);
                }
                else
                    ret = new Result(this, CustomCodes.ControlNotFound, ResultSeverity.Severe, " gdCollectionnHistory not found in Rule_swpDelinquency().");

                // Account Lien
                Grid gdAccountLien = FindControl("gdAccountLien") as Grid;
                if (gdAccountLien != null)
                {
                    ret += LoadAccountLienGrid(gdAccountLien);
                }
                else
                    ret = new Result(this, CustomCodes.ControlNotFound, ResultSeverity.Severe, " gdAccountLien not found in Rule_swpDelinquency().");

                // Lien History
                Grid gdLienHist = FindControl("gdLienHistory") as Grid;
                if (gdLienHist != null)
                {
                    ret += LoadLienHistoryGrid(gdLienHist);
                }
                else
                    ret = new Result(this, CustomCodes.ControlNotFound, ResultSeverity.Severe, " gdLienHistory not found in Rule_swpDelinquency().");

                // Bankruptcy
                Grid gdBankruptcy = FindControl("gdBankruptcy") as Grid;
                if (gdBankruptcy != null)
                {
                    ret += LoadBankruptcyGrid(gdBankruptcy);
                }
                else
                    ret = new Result(this, CustomCodes.ControlNotFound, ResultSeverity.Severe, " gdWriteOff not found in Rule_swpDelinquency().");
                
                // Surety bond visibility is set only when every grid loaded successfully.
                if (ret.IsSuccess)
                {
                    ret += SetSuretyBondGridVisibility();
                }
            }
            
            if (ret.IsSuccess)
            {
                this.SaveStateValue(m_CurrUtilInfoTabIndex, 3);
            }
            return ret;
        }

        /// <summary>
        /// Fills Utility Info Custom Tab.
        /// </summary>
        /// <returns></returns>
        public Result Rule_swpCustom(params object[] keys)
        {
            Result ret = Result.Success;
            if (ret.IsSuccess)
            {
                ret += LoadTabComponents(4);
            }
            // The command object is kept so that the same filled tab can be passed to
            // DisableAllControls as a Control.
            CmdFillTab cmdFillTab = new CmdFillTab(VContext.SourceID, (string)keys[0], PagePath + "/AccountInformationViewerCustom.ascx");
            ret += FillTab(VContext.SourceID, cmdFillTab);

            if (ret.IsSuccess)
            {
                // Disable the controls on the custom tab. Should be read-only for now
                DisableAllControls((Control)cmdFillTab);

                this.SaveStateValue(m_CurrUtilInfoTabIndex, 4);
            }
            return ret;
        }


        /// <summary>
        /// Fills Utility Info Maintenance Tab with content from Account.
        /// </summary>
        /// <returns></returns>
        public Result Rule_swpMaintenance(params object[] keys)
        {
            Result ret = Result.Success;
            if (ret.IsSuccess)
            {
                ret += LoadTabComponents(5);
            }
            ret = FillTab(VContext.SourceID, (string)keys[0], PagePath + "/AccountInformationViewerMaintenance.ascx");

            if (ret.IsSuccess)
            {
                // Maintenance tab controls are shown or hidden per m_MaintenanceTabTtl after the
                // tab content exists.
                ret += ShowHideTabPageControls(m_MaintenanceTabTtl);
            }
            if (ret.IsSuccess)
            {
                this.SaveStateValue(m_CurrUtilInfoTabIndex, 5);
            }
            return ret;
        }
        #endregion

        #region Collection Viewer Applet Related Events

        /// <summary>
        /// Handles the add account level adjustmen operation.
        /// </summary>
        /// <returns>A result object.</returns>
        public Result OnAddAccountLevelAdjustment()
        {
            Result ret = Result.Success;

            IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;
            if (account != null)
            {
                // Adding an adjustment needs the add-adjustment access right. The child applet
                // receives the account key and calls OnPopupClose when it closes.
                if (CurrentUser.HasAccess(accid_Adjustment_Add))
                {
                    ret += CallChildApplet("Welririx.Billing.AdjustAccountMainApplet", new EventDelegate(OnPopupClose), account.AccountKey);
                }
                else
                {
                    ret += DisplayMessage(m_MsgId_NoAccRight, "Adjusting Account");
                }
            }
            else
            {
                ret += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account component is null in OnAddAccountLevelAdjustment");
            }

            return ret;
        }

        // Allows users to add an adjustment package from the account.
        public Result OnAddAdjustmentPackage()
        {
            Result ret = Result.Success;

            IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;

            if (account != null)
            {
                // Both the access right and the AddAdjustmentPackage feature switch are required.
                // If either is missing, the same no-rights message is shown.
                if (CurrentUser.HasAccess(accid_AdjustmentPackage_Add) && this.FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.AddAdjustmentPackage))
                {
                    ret += CallChildApplet("Welririx.Billing.AdjustmentPackageApplet", new EventDelegate(OnPopupClose), account.AccountKey);
                }
                else
                {
                    ret += DisplayMessage(m_MsgId_NoAccRight, "Adding Adjustment Package");
                }
            }
            else
            {
                ret += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account component is null in OnAddAdjustmentPackage");
            }

            return ret;
        }

        /// <summary>
        /// Handles the add account level deposit adjustment operation.
        /// </summary>
        /// <returns>A result object.</returns>
        public Result OnAddAccountLevelDepositAdjustment()
        {
            Result ret = Result.Success;

            IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;
            if (account != null)
            {
                // Deposit adjustments use the same access right as account-level adjustments.
                if (CurrentUser.HasAccess(accid_Adjustment_Add))
                {
                    ret += CallChildApplet("Welririx.Billing.AdjustDepositMainApplet", new EventDelegate(OnPopupClose), account.AccountKey);
                }
                else
                {
                    ret += DisplayMessage(m_MsgId_NoAccRight, "Adjusting Account");
                }
            }
            else
            {
                ret += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account component is null in OnAddAccountLevelDepositAdjustment");
            }

            return ret;
        }

        /// <summary>
        /// Called to create an owner account at an address.  We need to call the
        /// "Move In" wizard.  It needs an address key, but it will optionally accept
        /// an account key.  If this method is being called, the displayed account 
        /// should always have a 0 account key, and therefore we should never pass it.
        /// </summary>
        /// <returns></returns>
        public Result OnCreateNewOwnerAccount()
        {
            Result ret = Result.Success;

            // Only allow this to occur if the currently logged in user
            // is a logged into this householdowner's licensee/cert
            if (CurrentUser.HasPurchasedServerLicense(UtilityBillingLicense) || CurrentUser.HasPurchasedServerLicense(CDRBillingLicense))
            {
                if (CurrentUser.HasAccess(accid_ManageAccount))
                {
                    IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;
                    IAccount search_account = CompList.GetByID(m_COMPID_AccountSearch) as IAccount;

                    if (account != null && search_account != null)
                    {
                        // Keys of 1 or below mean "not set". When an account is displayed, its own
                        // address is used. Otherwise the searched address is used.
                        if (account.AccountKey > 1)
                        {
                            if (account.Address.AddressKey > 1)
                            {
                                ret += CallChildApplet("Welririx.Billing.ManageMoveInAccountApplet", new EventDelegate(OnCloseCreateNewOwnerAccount), account.Address.AddressKey);
                            }
                            else
                            {
                                // Should never happen, but tell the user that this type of query is not supported
                                ret += DisplayMessage(m_MsgId_NotAddressBased);
                            }

                        }
                        else if (search_account.Address.AddressKey > 1)
                        {
                            //Launch the "Move In" wizard to setup and attach an account to this address
                            object iAddrKey = search_account.Address.AddressKey;

                            // The address key is boxed before being passed as the child applet's
                            // argument. The account key is never passed.
                            ret += CallChildApplet("Welririx.Billing.ManageMoveInAccountApplet", new EventDelegate(OnCloseCreateNewOwnerAccount), iAddrKey);
                        }
                        else
                        {
                            // Should never happen, but tell the user that this type of query is not supported
                            ret += DisplayMessage(m_MsgId_NotAddressBased);
                        }
                    }
                    else
                        ret = new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account is null in OnCreateNewOwnerAccount");

                }
                else
                {
                    ret += DisplayMessage(m_MsgId_NoAccRight, "Creating Account");
                }
            }
            else
            {
                // Display a error saying you require a utitity billing license
                ret += DisplayMessage(m_MsgId_RequireUtilityLic);
            }

            return ret;
        }

		/// <summary>
		/// Called to create a builder account at an address.  
		/// builder account would always be a tenant, 
		/// user doesn't need to ask whether the account is a tenant.
		/// </summary>
		/// <returns></returns>
		public Result OnCreateNewBuilderAccount()
		{
			Result ret = Result.Success;

			// Only allow this to occur if the currently logged in user
			// is a logged into this householdowner's licensee/cert
			if (CurrentUser.HasPurchasedServerLicense(UtilityBillingLicense) || CurrentUser.HasPurchasedServerLicense(CDRBillingLicense))
			{
				if (CurrentUser.HasAccess(accid_ManageAccount))
				{
					IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;
					IAccount search_account = CompList.GetByID(m_COMPID_AccountSearch) as IAccount;

					if (account != null && search_account != null)
					{
						// Builder accounts are created only when no account is displayed. If one
						// is displayed, nothing happens and Success is returned with no message.
						if (account.AccountKey <= 1)
						{
							if (search_account.Address.AddressKey > 1)
							{
								//Launch the "Move In" wizard to setup and attach an account to this address
								object iAccountType = m_Builder;
								object iAddrKey = search_account.Address.AddressKey;

								// The builder type is passed as the second argument after the
								// address key. The owner close handler is reused so the viewer
								// refreshes with the new account.
								ret += CallChildApplet("Welririx.Billing.ManageMoveInAccountApplet", new EventDelegate(OnCloseCreateNewOwnerAccount), iAddrKey, iAccountType);
							}
							else
							{
								// Should never happen, but tell the user that this type of query is not supported
								ret += DisplayMessage(m_MsgId_NotAddressBased);
							}
						}
					}
					else
						ret = new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account is null in OnCreateNewBuilderAccount().");

				}
				else
				{
					ret += DisplayMessage(m_MsgId_NoAccRight, "Creating Account");
				}
			}
			else
			{
				// Display a error saying you require a utitity billing license
				ret += DisplayMessage(m_MsgId_RequireUtilityLic);
			}

			return ret;
		}

		/// <summary>
        /// Displays message box yes/no question, confirm if they want to create an account at identity.
        /// </summary>
        /// <returns></returns>
        public Result OnClickCreateIdentityAccount()
        {
            Result ret = Result.Success;

            IAccount search_account = CompList.GetByID(m_COMPID_AccountSearch) as IAccount;

            if (search_account != null)
            {
                // Only allow this to occur if the currently logged in user
                // is a logged into this licensee's corporation
                if (CurrentUser.HasPurchasedServerLicense(CDRBillingLicense))
                {
                    if (CurrentUser.HasAccess(accid_ManageAccount))
                    {
                        // An identity key of 1 or below is treated as no identity.
                        if (search_account.Identity.IdentityKey > 1)
                        {
                            string msgData = NullDefault.StringDefault;

                            // get the string from resource XML file and do substitution
                            if (ServerApplication.Strings != null)
                                ret = ServerApplication.Strings.LoadLocalString(ref msgData, this, "ConfirmationMessage");

							// The resource text is expected to hold {0}, {1} and {2} for the
							// first, middle and last name. If the text is empty or fails to load,
							// no confirmation box is shown.
							if (ret.IsSuccess && msgData != null && msgData.Length > 0)
							{
								msgData = string.Format(msgData, search_account.Identity.FirstName,
																 search_account.Identity.MiddleName,
																 search_account.Identity.LastName);

								// call OnClickConfirm to ask a confirmation question
								ret += OpenMessageBox(msgData, new EventDelegate(OnClickConfirm), CmdShowMessageBox.MessageBoxButton.yes | CmdShowMessageBox.MessageBoxButton.no);
							}
                        }
                        else
                            ret += DisplayMessage("InvalidIdentity");
                    }
                    else
                    {
                        ret += DisplayMessage(m_MsgId_NoAccRight, "Creating Account");
                    }
                }
            }
            else
                ret = new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account is null in OnClickCreateIdentityAccount");

            return ret;
        }

        /// <summary>
        /// Event triggered after user answers question. If user selects 'Yes', then create the account at identity.
        /// </summary>
        /// <param name="objButtonClick"></param>
        /// <returns></returns>
        public Result OnClickConfirm(params object[] objButtonClick)
        {
            Result ret = Result.Success;

            if (objButtonClick != null)
            {
                // The button text is upper-cased first, so any casing of "yes" confirms. Any other
                // answer does nothing.
                if (Converter.CastToString(objButtonClick[0]).ToUpper().Equals("YES"))
                {
                    ret += CreateIdentityAccount();
                }
            }

            return ret;
        }

        /// <summary>
        /// Event triggered after user clicks GIS hotlink. Retrieves the Parcel Key and calls
        /// back-end to retrieve and zoom to the Parcel from the GIS Map Applet.
        /// </summary>
        /// <returns>Welririx.Core.Result.</returns>
        public Result OnZoomParcel()
        {
            Result ret = Result.Success;

            IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;

            // The view account and its parcel are dereferenced without null checks, so both must
            // be present.
            ret += CallChildApplet("Welririx.Property.ParcelViewerApplet", new EventDelegate(OnPopupClose), account.Parcel.ParcelKey);

            return ret;
        }
        /// <summary>
        /// Handles close event from the account management application.
        /// </summary>
        /// <returns>
        /// A result object.
        /// </returns>
        public Result OnCloseCreateAccount(params object[] obj)
        {
            // Intentionally does nothing, because the account viewer fills in the text itself.
            Result ret = Result.Success;
            // no need to do anything here, the text will be filled in AccountViewer
            return ret;
        }

        /// <summary>
        /// Handles close event from the account management to create new owner account.
        /// </summary>
        /// <returns>A result object.</returns>
        public Result OnCloseCreateNewOwnerAccount(params object[] p_arrInfo)
        {
            Result ret = Result.Success;

            // The viewer is refreshed only when the first returned item is an IAccount. A
            // cancelled or empty close leaves the view as it was.
            if (p_arrInfo != null && p_arrInfo.Length > 0)
            {
                IAccount account = p_arrInfo[0] as IAccount;

                if (account != null)
                    ret += RefreshAccountInformationViewer(account);
            }



            return ret;
        }
        #endregion
    }
}
