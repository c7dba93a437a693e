/*
 * Runs the account information viewer's entry and search flow. It resets applet state, then opens
 * the viewer either for one account key or in search mode. In search mode it validates the
 * owner-identity and address child applets, builds database criteria and loads a matching account
 * collection, then shows one account at a time with previous/next paging. Values kept in state
 * (search group box ID, the no-search flag, the validated-address marker, CheckContinueMethod)
 * carry information between postbacks and between OnSearchAccounts and CheckContinue, so they must
 * be set before later steps read them. Once an account is chosen, the same chain runs:
 * LoadOtherComponents, the detail user control swap, custom and maintenance tab visibility, and
 * the group box title, each step only if the ones before it succeeded.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Property;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using System;
using System.Collections;
using System.Linq;
using System.Web;


namespace Welririx.Billing
{
    public partial class AccountInformationViewerApplet : InfoViewerApplet
    {
        #region StateVariable
        /// <summary>
        /// Clears Applet's state values when entering a new view.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            // Base state is cleared first. The keys below cover values this applet saves,
            // including string-named keys such as GBSearchID, InfoviewerCall and the address
            // marker set in this file, so a new view starts with no loaded account data and no
            // saved search mode.
            base.CleanUpStateSettings();
            ClearStateValue(SVLastPaymentLoaded);
            ClearStateValue(SVCurrentBillLoaded);
            ClearStateValue(SVPriorBillLoaded);
            ClearStateValue(SVClosedAccount);
            ClearStateValue(m_STATE_CurrentIdx);
            // Clearing the no-search flag makes the next InitialLoadManageAccountPage start in
            // search mode, with the navigation buttons disabled.
            ClearStateValue(m_STATE_NoSearch);
            ClearStateValue(m_CurrUtilInfoTabIndex);
            // Clears the value under the CheckContinueMethod key, the same name as the marker that
            // OnSearchAccounts sets and CheckContinue compares against.
            ClearStateValue("CheckContinueMethod");
            ClearStateValue(m_STATE_GBInformationID);
            ClearStateValue("GBSearchID");
            ClearStateValue("DecoratorTabpane");
            ClearStateValue("InfoviewerCall");
            ClearStateValue("SectionPosition");
            ClearStateValue(m_RouteSearched);
            ClearStateValue(m_CDRAccount);
            ClearStateValue(m_UtilityAccount);
            ClearStateValue(m_OpenCDRAppl_ds);
            ClearStateValue(m_ClosedCDRAppl_ds);
            ClearStateValue(m_PendCDRActivities_ds);
            ClearStateValue(m_OneOffCharge_Expansion);
            ClearStateValue(m_DepositCharge_Expansion);
            ClearStateValue(m_ProfileAccount_Changed);
            ClearStateValue(m_ProfileContacts_changed);
            ClearStateValue(m_ProfileAccountValues_Changed);
            ClearStateValue(m_ProfileAttachments_Changed);
            ClearStateValue(m_ProfileAccount_Obj);
            ClearStateValue(m_ProfileContacts_Obj);
            ClearStateValue(m_ProfileAccountValues_Obj);
            ClearStateValue(m_ProfileAttachments_Obj);
            ClearStateValue(m_EnableProfileAccountField);
            ClearStateValue(m_EnableProfileAccountValues);
            ClearStateValue(m_bEmptyBox);
            ClearStateValue(m_STATE_ADDRESS);
            ClearStateValue(SVUnlinkTransferredAccount);
        }
        #endregion

        public override Result InitView()
        {
            // Opening without a key records that the viewer was not called for a specific account
            // and only sets the page, so InitialLoadManageAccountPage runs in search mode unless
            // the no-search flag is still stored.
            SaveStateValue("InfoviewerCall", false);
            Result result = base.SetViewPage(this.PageUrl);
            return result;
        }

        public override Result InitView(object objKey)
        {
            Result result = Result.Success;

            // Without the manage-account right nothing is loaded and only a message is shown; the
            // returned result stays Success.
            if (CurrentUser.HasAccess(accid_ManageAccount))
            {
                SaveStateValue("InfoviewerCall", true);
                // The no-search flag tells InitialLoadManageAccountPage to skip search mode and
                // build the detail panels for the account loaded here.
                SaveStateValue(m_STATE_NoSearch, true);
                result += base.InitInfoViewer(objKey, m_COMPID_AccountView);

                IAccount accountComponent = (IAccount)CompList.GetByID(m_COMPID_AccountView);

                if(accountComponent != null)
                {
                    // Keys may arrive as strings. A non-numeric string makes Int32.Parse throw,
                    // and a key of any type other than string or int fails the cast below.
                    if (objKey is string)
                        objKey = Int32.Parse(objKey as string);

                    accountComponent.AccountKey = (int)objKey;
                    result += accountComponent.LoadByKey();
                    // The viewer window opens only after the account has been loaded into the view
                    // component, sized 1250 by 836.
                    result += base.OpenWindow(this.PagePath + "/AccountInformationViewer.aspx", 1250, 836);
                }
            }
            else
                 DisplayMessage(m_MsgId_NoAccRight, "Inquiring Account");

            return result;
        }

        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            // The stylesheet reference is added on every initial load, before the base load runs.
            Page.ScriptMgr.Includes.Add(new ScriptFileReference("../Billing/AccountApplet/AccountInformationViewerSwap.css", "MAP"));

            result += base.InitialLoad();

            // Only the inquire and manage pages get the extra setup. On those pages the returned
            // result comes from InitialLoadManageAccountPage alone, replacing the value
            // accumulated from the base load.
            if (Page.ViewPage == "AccountInformationViewer.aspx" || Page.ViewPage == "NewView.aspx") // For Inquire and Manage Account
            {
                result = InitialLoadManageAccountPage();
            }

            return result;
        }

        private Result InitialLoadManageAccountPage()
        {
            Result result = Result.Success;

            if (result.IsSuccess)
            {
                // The search group box's client ID is kept in state so SwapAccountView can
                // collapse it on a later postback without looking the control up again.
                GroupBox searchGB = (GroupBox)FindControl("GBSearch");

                if (searchGB != null)
                {
                    SaveStateValue("GBSearchID", searchGB.ClientID);
                    result += Page.AddCommand(new CmdSetFocus("ebAccountNo"));
                }

                // A null flag means the page was opened for searching (InitView without a key, or
                // after CleanUpStateSettings), so the paging buttons stay disabled until a search
                // finds accounts.
                if (GetStateValue(m_STATE_NoSearch) == null)
				{
					 result += DisableNavigationBarButtons(true);
				}
                else
                {
                    // The flag was set by InitView(objKey), which has already loaded the view
                    // account by key.
                    IAccount accountComponent = (IAccount)CompList.GetByID(m_COMPID_AccountView);

                    if (accountComponent != null)
                    {
                        if (CurrentUser.HasAccess(accid_ManageAccount))
                        {
                            if (result.IsSuccess)
                                result += LoadOtherComponents();

                            if (result.IsSuccess)
                                result += SwapView("uccInformationSwap", PagePath + "/AccountInformationViewerSwap.ascx");
                            
                            if (result.IsSuccess)
                                result += SetCustomTabVisibility();

                            if (result.IsSuccess)
                                result += SetMaintenanceTabVisibility();
                        }
                        else
                        {
                            // Users without the right get the blank user control in place of the
                            // account details; the title below is still set.
                            UserControlContainer uccPopulator = (UserControlContainer)FindControl("uccInformationSwap");
                            uccPopulator.RemoteSource = PagePath + "/AccountInformationViewerSwapBlank.ascx";
                        }

                        string title = null;
                        // The localized InformationText is used as a format string with the
                        // account number. For example, a text of "Account {0}" and number 1001
                        // gives "Account 1001". A null or empty text is passed to the group box
                        // unformatted.
                        result += Strings.LoadLocalString (ref title, this, "InformationText");
                        if (title != null && title.Length > 0)
                        {
                            title = string.Format(title, accountComponent.Number);
                        }

                        GroupBox gbInformation = (GroupBox)FindControl("GBInformation");
                        if (gbInformation != null)
                        {
                            gbInformation.GroupBoxTitle = title;
                            // The information group box's client ID is stored for later calls in
                            // this applet.
                            GBInformationID = gbInformation.ClientID;

                            //while we are here turn off the compfilter information
                            if(searchGB != null)
                            {
                                searchGB.HasHeader = false;
                                searchGB.ShowBorder = false;
                            }
                        }
                    }
                }
            }
            return result;
        }

        protected override Result InitialLoad(string id)
        {
            Result result = Result.Success;
            // Called for each control ID as the page loads its parts; the base load runs first.
            result += base.InitialLoad(id);

            if (result.IsSuccess && id != null)
            {
                result += this.GetDecoratorAppenderName(id);
            }

            IAccount accountComponent = (IAccount)CompList.GetByID(m_COMPID_AccountView);
            if (id == "uccInformationSwap")
            {
                // When the information swap control loads, the map drawer button is enabled and a
                // location panel is chosen for the displayed account.
                UserControlContainer uccLocation = FindControl<UserControlContainer>("uccLocation");

                result += Page.AddCommand(new CmdSetInternalButtonDisabled("MapDrawerButton", false));
                if (uccLocation != null)
                {
                     // Parcel keys above 1 count as a real parcel and show the parcel panel; 0 or
                     // 1 falls back to the address panel. Example: ParcelKey 57 shows the parcel
                     // view, and 1 shows the address view.
                     if (accountComponent.Parcel.ParcelKey > 1)
                        result += SwapView(uccLocation.ClientID, this.PagePath + "/AccountInformationViewerParcel.ascx");
                     else
                        result += SwapView(uccLocation.ClientID, this.PagePath + "/AccountInformationViewerAddress.ascx");
                }
            }

            if (result.IsSuccess)
            {
                // The update access ID depends on the loaded account's class, so it is recomputed
                // on each successful load.
                accid_ManageAccount_Update = GetAccountClassAccessId(accountComponent);
            }

            return result;
        }

        public override Result InfoNextButtonClicked(object val, bool windowClosed)
        {
            Result result = Result.Success;
            // Applet states are reset before the base handler moves to the next account and loads
            // it into the view component.
            SetDefaultAppletSates();
            result += base.InfoNextButtonClicked(val, windowClosed);

            IAccount nextAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
            if (nextAccount != null)
            {
                // A null or blank val skips the reload and leaves the panels as they were; only a
                // real value runs the detail chain.
                if (val != null && ! string.IsNullOrEmpty(val.ToString().Trim()))
                {
                    if (result.IsSuccess)
                         result += LoadOtherComponents();

                    if (result.IsSuccess)
                        result += SwapView("uccInformationSwap", PagePath + "/AccountInformationViewerSwap.ascx");

                    if (result.IsSuccess)
                        result += SetCustomTabVisibility();

                    if (result.IsSuccess)
                        result += SetMaintenanceTabVisibility();

                    if (result.IsSuccess)
                        result += SetInformationGroupBoxTitle(false);

                    // Paging also reloads the current tab page after the title is set, a step the
                    // search path does not run here.
                    if (result.IsSuccess)
                        result += LoadTabPage();
                }
            }
            else
            {
               // A missing view component replaces any earlier result with a critical one.
               result = new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Critical,
                    "Component was null in OnSearchApplication.");
            }

            return result;
        }

        public override Result InfoPreviousButtonClicked(object val, bool windowClosed)
        {
            SetDefaultAppletSates();
            // Same sequence as InfoNextButtonClicked, but moving back. Here the base result is
            // taken directly instead of being added to Success.
            Result result = base.InfoPreviousButtonClicked(val, windowClosed);

            IAccount nextAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
            if (nextAccount != null)
            {
                if (val != null && ! string.IsNullOrEmpty(val.ToString().Trim()))
                {
                    if (result.IsSuccess)
                        result += LoadOtherComponents();

                    if (result.IsSuccess)
                        result += SwapView("uccInformationSwap", PagePath + "/AccountInformationViewerSwap.ascx");

                    if (result.IsSuccess)
                        result += SetCustomTabVisibility();

                    if (result.IsSuccess)
                        result += SetMaintenanceTabVisibility();

                    if (result.IsSuccess)
                        result += SetInformationGroupBoxTitle(false);

                    if (result.IsSuccess)
                        result += LoadTabPage();
                }
            }
            else
            {
               result = new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Critical,
                    "Component was null in OnSearchApplication.");
            }
            return result;
        }

        /// <summary>
        /// Method responsible to handle Search Account button event.
        /// First it validates the OwnerIdentity and then the Address.
        /// </summary>
        /// <returns></returns>
        public Result OnSearchAccounts()
        {
            Result result = Result.Success;

            SetDefaultAppletSates();
            // The marker tells CheckContinue that a search is pending. If a child's validation
            // resumes later through CheckContinue, that method runs the search instead of this
            // one.
            CheckContinueMethod = "OnSearchAccounts";
            string OwnerIdentityApplet = "Welririx.Resources.ContactIdentityControlApplet";
            string AddressApplet = "Welririx.Property.AddressFullApplet";

            // Resetting the address marker to the default string lets the address validation run
            // once per search, either below or in CheckContinue.
            SaveStateValue(m_STATE_ADDRESS, Welririx.Core.Business.NullDefault.StringDefault);

            //1. Search Address and OwnerIdentity 
            VisualDelegate ownerIdentity = FindChild(OwnerIdentityApplet);

            // Owner identity is validated first. A Stop severity, or a marker that no longer reads
            // OnSearchAccounts, ends this method without searching.
            result += VisualApplet.CallEventProc(ownerIdentity.AppletID, ownerIdentity.Moniker, "OnValidate", VContext.Data, null, VContext.Page);

            if(result.IsSuccess && result.Severity != ResultSeverity.Stop && CheckContinueMethod.Equals("OnSearchAccounts"))
            {
                /* SaveStateVariable method works like a StackPointer while other methods does not. 
                 * It is different from the .Net SaveStateMethod which utilizes key-value pair. 
                 * Therefore we cannot save the validated location count and restore it.
                 * So a separate variable has been created to correctly store the states.
                 */
                object objAddress = GetStateValue(m_STATE_ADDRESS);
                // Validates the address only if CheckContinue has not already recorded it. The
                // marker is saved before validating so the other path skips it.
                if (objAddress != null && !objAddress.ToString().Equals(AddressApplet))
                {
                    SaveStateValue(m_STATE_ADDRESS, AddressApplet);
                    VisualDelegate address = FindChild(AddressApplet);
                    result += VisualApplet.CallEventProc(address.AppletID, address.Moniker, "OnValidate", VContext.Data, null, VContext.Page);
                    if (result.IsSuccess && result.Severity != ResultSeverity.Stop && CheckContinueMethod.Equals("OnSearchAccounts"))
                    {
                        // The address applet's primary key is written to the property named by its
                        // Bind, so the search component carries the chosen address.
                        SetComponentProperty(address.Bind, GetDelegateProperty(address, "PrimaryKey"));
                        // The marker is cleared before searching so that CheckContinue cannot
                        // start a second search.
                        CheckContinueMethod = "";
                        result += PerformSearch();
                    }
                }
            }

            return result;
        }
        
        public Result OpenViewer(string moniker, string compListId, string bind)
        {
            // Looks up the component, reads the property named by bind, and passes that value to
            // the child applet; OnPopupClose receives the close event.
            IComponent component = CompList.GetByID(compListId);
            return CallChildApplet(moniker, new Welririx.UI.Web.Events.EventDelegate(OnPopupClose), component.GetProperty(bind));
        }

        /// <summary>
        /// CheckContinue method got from its parent.
        /// This is used to validate address.
        /// </summary>
        /// <returns></returns>
        protected override Result CheckContinue()
        {
            Result result = Result.Success;
            VisualDelegate del;
            bool isSearch = true;
            string ownerIdentityApplet = "Welririx.Resources.ContactIdentityControlApplet";
            string addApplet = "Welririx.Property.AddressFullApplet";

            // SourceID shows which child's validation resumed. Each branch writes that child's
            // primary key, cast to int, to the child's bound property.
            if (VContext.SourceID.Contains(ownerIdentityApplet))
            {
                del = (VisualDelegate)FindChild(ownerIdentityApplet);
                if(del != null)
                    result += SetComponentProperty(del.Bind, (int)GetDelegateProperty(del, "PrimaryKey"));

                if (result.IsSuccess)
                {
                    // With isSearch false, the search below also requires that the address
                    // validation did not end with Stop.
                    isSearch = false;
                    /* SaveStateVariable method works like a StackPointer while other methods does not. 
                     * It is different from the .Net SaveStateMethod which utilizes key-value pair. 
                     * Therefore we cannot save the validated location count and restore it.
                     * So a separate variable has been created to correctly store the states.
                     */
                    object objAddress = GetStateValue(m_STATE_ADDRESS);
                    // Same once-only address validation as in OnSearchAccounts, guarded by the
                    // shared address marker.
                    if (objAddress != null && !objAddress.ToString().Equals(addApplet))
                    {
                        SaveStateValue(m_STATE_ADDRESS, addApplet);
                        VisualDelegate Address = FindChild(addApplet);
                        result += VisualApplet.CallEventProc(Address.AppletID, Address.Moniker, "OnValidate", VContext.Data, null, VContext.Page);
                        if (result.IsSuccess && result.Severity != ResultSeverity.Stop)
                        {
                            SetComponentProperty(Address.Bind, GetDelegateProperty(Address, "PrimaryKey"));
                        }
                    }
                }
            }          
            else if (VContext.SourceID.Contains(addApplet))
            {
                del = (VisualDelegate)FindChild(addApplet);
                if(del != null)
                    result += SetComponentProperty(del.Bind, (int)GetDelegateProperty(del, "PrimaryKey"));
            }

            if (result.IsSuccess)
            {
                // A source other than owner identity leaves isSearch true and searches on success.
                // The search runs only while the marker still reads OnSearchAccounts and is
                // cleared first, so it runs once.
                if(isSearch || result.Severity != ResultSeverity.Stop)
                {
                    if (CheckContinueMethod.Equals("OnSearchAccounts"))
                    {
                        CheckContinueMethod = "";
                        result += PerformSearch();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Method responsbile to peform Account search, load and view.
        /// </summary>
        /// <returns></returns>
        public Result PerformSearch()
        {
            Result result = Result.Success;
			
			// Three comp-list components work together here: the search criteria, the account on
			// display, and the result collection.
			IAccount searchAccount = (IAccount)CompList.GetByID(m_COMPID_AccountSearch);
            IAccount viewAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
            IAccountCollection accountCollection = (IAccountCollection)CompList.GetByID(m_COMPID_AccountCollection);

            if(searchAccount != null && viewAccount != null && accountCollection != null) 
            {
                // Each new search starts at the first result.
                CurrentIndex = 0;
                int addrKey = searchAccount.Address.AddressKey;
                int identityKey = searchAccount.Identity.IdentityKey;

                // Keys above 1 count as entered. Example: addrKey 1, identityKey 0, and an empty
                // number and customer show the no-parameter message, and no search runs.
                if(addrKey > 1 || searchAccount.Number.Length > 0 || searchAccount.Customer.Length > 0 || identityKey > 1)
                {
                    result += SearchAccounts(searchAccount, accountCollection, addrKey, identityKey);

                    if (result.IsSuccess)
                        result += SetSearchText(accountCollection.Count);

                    if (result.IsSuccess)
                    {
                        // With no matches, the blank account view is swapped in instead of loading
                        // an account by index.
                        if (result.IsNoDataFound)
                        {
                            result += SwapBlankAccountView(searchAccount, viewAccount, addrKey, identityKey);
                        }
                        else
                        {
                            result += SwapAccountView(viewAccount, accountCollection, addrKey, identityKey);
                        }
                    }
                }
                else
                {
                    DisplayMessage(m_MsgId_NoSearchParam);
                }
            }            
            return result;
        }

        /// <summary>
        /// Search method responsible to perform sequential search based on the key entered.
        /// Address will take priority to OwnerIdentified.
        /// </summary>
        /// <param name="identityKey"></param>
        /// <param name="addrKey"></param>
        /// <returns></returns>
        private Result SearchAccounts(IAccount searchAccount, IAccountCollection accountCollection, int addrKey, int identityKey)
        {
            Result result = Result.Success;

            // The collection is emptied and given the address key before any criteria are built.
            accountCollection.Clear();
            accountCollection.Address = addrKey;

            #region Schema Generation
            // The schema is generated for the account common ID; identity searches regenerate it
            // by ref to include contacts and identity.
            SchemaLoader loader = ServerApplication.GetSchemaLoader(CurrentUser.GetProvider());
            CDBSchema schema = null;
            result += loader.GenerateSchemaByCommonID("Billing", m_Account, ref schema);
            #endregion

            #region Collection Declaration
            DBOperativeCollection dbOpColAccountMaster = new DBOperativeCollection();
            DBOperativeCollection dbOpColSortByDateOpened = new DBOperativeCollection();
            DBOperativeCollection dbOpColSortByIdentity = new DBOperativeCollection();
            #endregion

            if (result.IsSuccess)
            {
                // The master collection names the account common ID and later gets the sort order.
                // Filters go into dbOpColSortByIdentity, and dbOpColSortByDateOpened is passed to
                // Load empty.
                dbOpColAccountMaster.Add(new IDOperativeByCommonID("Billing", m_Account));

                /* Build and Add Owner Identity Operators */
                IContactIdentity accountOwnerIdentity = base.NewComponent("Welririx.Resources.ContactIdentity", base.CurrentUser as IUser) as IContactIdentity;

                // load contactIdentity if provided coming from the owner identity search
                if (identityKey > 1)
                {
                    // The identity is loaded only for keys above 1; otherwise it stays unloaded
                    // and its names are not used below.
                    accountOwnerIdentity.IdentityKey = identityKey;

                    result += accountOwnerIdentity.LoadByKey();                    
                }

                if(result.IsSuccess)
                {
                    // variation two this is the combined account with valid identity key and valid addr
                    if (identityKey > 1 && addrKey > 1)
                    {
                        // With both keys, criteria combine the owner's name group with the address
                        // key. Name parts equal to the default string are left out, so an identity
                        // with only a last name adds a single comparison.
                        DBOperativeCollection dboIdentityCol = new DBOperativeCollection();
                        DBOperativeCollection dbOpColIdentityInfo = new DBOperativeCollection();

                        // if the valid idnetity has last name add it to OR clause
                        if (accountOwnerIdentity.LastName != NullDefault.StringDefault)
                        {
                            dbOpColIdentityInfo.Add(new IDOperativeByCommonID("Billing", "Account.Contacts.Identity.LastName",
                                                        ComparisonOperator.Equals, accountOwnerIdentity.LastName));
                        }

                        // if the valid identity has first name add it
                        if (accountOwnerIdentity.FirstName != NullDefault.StringDefault)
                        {
                            dbOpColIdentityInfo.Add(new IDOperativeByCommonID("Billing", "Account.Contacts.Identity.FirstName",
                                                        ComparisonOperator.Equals, accountOwnerIdentity.FirstName));
                        }

                        // if the valid identity has middle name add it
                        if (accountOwnerIdentity.MiddleName != NullDefault.StringDefault)
                        {
                            dbOpColIdentityInfo.Add(new IDOperativeByCommonID("Billing", "Account.Contacts.Identity.MiddleName",
                                                        ComparisonOperator.Equals, accountOwnerIdentity.MiddleName));
                        }

                        // now add the valid owner identity to the input collection
                        dboIdentityCol.Add(new IDOpNestCollection(dbOpColIdentityInfo, Concatinator.And, Concatinator.Or));

                        // Create a concat schema of cust+identity+c_role
                        result += loader.GenerateSchemaByCommonID("Billing", "Account.Contacts.Identity", ref schema);

                        // The name criteria are nested once more, and the address equality is
                        // added beside that group.
                        dbOpColSortByIdentity.Add(new IDOpNestCollection(dboIdentityCol, Concatinator.And, Concatinator.Or));

                        // add the valid addr location to the input collection
                        dbOpColSortByIdentity.Add(new IDOperativeByCommonID("Billing", "Account.Address", 
                                                        ComparisonOperator.Equals, addrKey));

                    }
                    // variation one this is when we have a valid address
                    else if (addrKey > 1)
                    {
                        // add the valid addr location to the input collection
                        dbOpColSortByIdentity.Add(new IDOperativeByCommonID("Billing", "Account.Address",
                                                        ComparisonOperator.Equals, addrKey));
                    }
                    // variation three (new) is owner identity search with no valid address
                    //    the issue here is that don't want accounts that have valid addresses in addrSearch
                    else if (identityKey > 1)
                    {
                        // Identity-only search: the name group and an equality on Account.Identity
                        // are nested together, with the two joiners in the reverse order from the
                        // combined case.
                        DBOperativeCollection dboIdentityColNoAddr = new DBOperativeCollection();
                        DBOperativeCollection dbOpColIdentityInfoNoAddr = new DBOperativeCollection();

                        // if the valid idnetity has last name add it to OR clause
                        if (accountOwnerIdentity.LastName != NullDefault.StringDefault)
                        {
                            dbOpColIdentityInfoNoAddr.Add(new IDOperativeByCommonID("Billing", "Account.Contacts.Identity.LastName",
                                                        ComparisonOperator.Equals, accountOwnerIdentity.LastName));
                        }

                        // if the valid identity has first name add it
                        if (accountOwnerIdentity.FirstName != NullDefault.StringDefault)
                        {
                            dbOpColIdentityInfoNoAddr.Add(new IDOperativeByCommonID("Billing", "Account.Contacts.Identity.FirstName",
                                                        ComparisonOperator.Equals, accountOwnerIdentity.FirstName));
                        }

                        // if the valid identity has middle name add it
                        if (accountOwnerIdentity.MiddleName != NullDefault.StringDefault)
                        {
                            dbOpColIdentityInfoNoAddr.Add(new IDOperativeByCommonID("Billing", "Account.Contacts.Identity.MiddleName",
                                                        ComparisonOperator.Equals, accountOwnerIdentity.MiddleName));
                        }

                        // now add the valid owner identity to the noAddr collection
                        dboIdentityColNoAddr.Add(new IDOpNestCollection(dbOpColIdentityInfoNoAddr, Concatinator.And, Concatinator.Or));

                        // Create a concat schema of IDENTITY_ID+c_role
                        result += loader.GenerateSchemaByCommonID("Billing", "Account.Contacts.Identity", ref schema);

                        // now add the valid identity key to the noAddr collection
                        dboIdentityColNoAddr.Add(new IDOperativeByCommonID("Billing", "Account.Identity", 
                                                        ComparisonOperator.Equals, identityKey));

                        dbOpColSortByIdentity.Add(new IDOpNestCollection(dboIdentityColNoAddr, Concatinator.Or, Concatinator.And));                        
                    }

                    /* Build and Add Location Based Operators */
                    if (searchAccount.Number.Length > 0)
                        dbOpColSortByIdentity.Add(new IDOperativeByCommonID("Billing", "Account.Number", ComparisonOperator.Like, searchAccount.Number));

                    // Customer text without % is split into words, each matched with Contains and
                    // joined with And; text containing % goes to a single Like comparison.
                    // Example: "John Smith" gives Contains "John" and Contains "Smith", while
                    // "Sm%" gives Like "Sm%".
                    if (searchAccount.Customer.Length > 0)
                    {
                        string customer = searchAccount.Customer;
                        // like starts false, so the check below always runs; it ends true exactly
                        // when the text holds no %.
                        bool like = false;
                        if (!like)
                        {
                            int indexOfSourceString = customer.IndexOf("%");
                            if (indexOfSourceString == -1)
                            {
                                like = true;
                            }
                        }
                        if (like)
                        {
                            DBOperativeCollection dbOpColAccount = new DBOperativeCollection();
                            ArrayList wordsSplit = new ArrayList();
                            result += SeparateStringInWords(customer, ref wordsSplit);
                            // If the split yields no words, an empty nested group is still added.
                            if (wordsSplit.Count > 0)
                            {
                                for (int i = 0; i < wordsSplit.Count; i++)
                                {
                                    dbOpColAccount.Add(new IDOperativeByCommonID("Billing", "Account.Customer", ComparisonOperator.Contains,
                                        wordsSplit[i].ToString().Trim()));
                                }
                            }
                            dbOpColSortByIdentity.Add(new IDOpNestCollection(dbOpColAccount, Concatinator.And, Concatinator.And));
                        }
                        else
                        {
                            dbOpColSortByIdentity.Add(new IDOperativeByCommonID("Billing", "Account.Customer", ComparisonOperator.Like, customer));
                        }
                    }

                    // if success -> perform the search
                    if(result.IsSuccess)
                    {
                        // Performance upgrade to limit the results for the bulk load account collection
                        accountCollection.MaxRecords = ServerApplication.SysConfig.MaximumUnPagedLookups; 

                        // Results are ordered by open date, then move-in date, both ascending;
                        // this order fixes the index positions used for paging.
                        dbOpColAccountMaster.Add(new IDOperativeByCommonID("Billing", "Account.OpenDate", OrderByDirection.Ascending));
                        dbOpColAccountMaster.Add(new IDOperativeByCommonID("Billing", "Account.MoveInDate", OrderByDirection.Ascending));

                        // Arguments: the master collection with the common ID and order, the
                        // filters, an empty collection, and the schema generated above.
                        result += accountCollection.Load(dbOpColAccountMaster, dbOpColSortByIdentity, dbOpColSortByDateOpened, schema);
                        
                        if (result.IsSuccess)
                        {
                            // A failed record-count check only shows a message box. The search
                            // result is left unchanged, so the accounts found are still displayed.
                            Result paginationResult = Search.SearchApplet.AssertRecordCount(accountCollection);
                            if (paginationResult.HasFailed)
                                OpenMessageBox(paginationResult.Description);
                        }
                    }
                }
            }
            return result;
        }

        private Result SwapAccountView(IAccount viewAccount, IAccountCollection accountCollection, int addrKey, int identityKey)
        {
            Result result = Result.Success;

            // Uses the client ID saved in InitialLoadManageAccountPage to collapse the search
            // group box.
            string searchMonkier = (string)GetStateValue("GBSearchID");
            result += Page.AddCommand(new CmdCollapseGroupBox(searchMonkier, true));

            if (result.IsSuccess)
            {
                // Identity-only searches re-sort the collection for that identity and start at
                // index 0. Any search with an address lets GetFirstDisplayAccountIndex choose the
                // start.
                if (identityKey > 1 && addrKey <= 1)
                {
                    IContactIdentity contactIdentity = this.NewComponent<IContactIdentity>();
                    
                    contactIdentity.IdentityKey = identityKey;
                    result += contactIdentity.LoadByKey();

                    result += SortAccountsForDisplay(contactIdentity);
                    
                    
                    CurrentIndex = 0;
                }
                else
                    CurrentIndex = GetFirstDisplayAccountIndex();
            }

            // The view account is cleared and then loaded with the key of the account at
            // CurrentIndex. This runs regardless of the earlier result.
            viewAccount.Clear().Assert();
            viewAccount.AccountKey = ((IAccount)accountCollection[CurrentIndex]).AccountKey;
            result += viewAccount.LoadByKey();

            if (result.IsSuccess)
            {
                // Previous is disabled only at index 0; Next is disabled at the last index.
                // Example: Count 3 and CurrentIndex 2 enable Previous and disable Next, since 3 ==
                // 2 + 1; Count 1 at index 0 disables both.
                if (CurrentIndex == 0)
                {
                    result += DisablePreviousButton(true);
                    if (result.IsSuccess && accountCollection.Count == 1)
                    {
                        result += DisableNextButton(true);
                    }
                    else
                    {
                        result += DisableNextButton(false);
                    }
                }
                else if (CurrentIndex > 0)
                {
                    result += DisablePreviousButton(false);

                    if (result.IsSuccess)
                    {
                        if (accountCollection.Count == CurrentIndex + 1)
                        {
                            result += DisableNextButton(true);
                        }
                        else
                        {
                            result += DisableNextButton(false);
                        }
                    }
                }
            }

            // Same detail chain as paging, ending with the title set using true and without
            // reloading the tab page.
            if (result.IsSuccess)
                result += LoadOtherComponents();

            if (result.IsSuccess)
                result += SwapView("uccInformationSwap", PagePath + "/AccountInformationViewerSwap.ascx");

            if (result.IsSuccess)
                result += SetCustomTabVisibility();

            if (result.IsSuccess)
                result += SetMaintenanceTabVisibility();

            if (result.IsSuccess)
                result += SetInformationGroupBoxTitle(true);

            return result;
        }
    }
}
