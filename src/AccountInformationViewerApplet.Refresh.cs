/*
 * Refreshes the account information viewer and handles its popup and button events.
 * RefreshAccountInformationViewer adds an account to the applet's account collection and loads it
 * into the shared account view component. It then sets the navigation buttons, the closed-account
 * flag, the tab content and the group box title, in that order. Most methods fetch their
 * components from CompList by stored IDs and fold each step's outcome into one Result with +=,
 * going on only while result.IsSuccess holds. Popup handlers open child applets keyed by the
 * viewed account's AccountKey and refresh tabs when those applets close. Tab loaders use saved
 * state flags so that bills and the last payment are not fetched again once a flag is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.MeterManagement.Water;
using Welririx.Property;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.Core.ConfigurationNew.Derived.Welririx8;
using Welririx.WorkManagement;


namespace Welririx.Billing
{
	public partial class AccountInformationViewerApplet : InfoViewerApplet
	{
	

		#region Refresh AccountInformation Viewer 

		/// <summary>
		/// This method will refresh the AccountInformationViewer.
		/// </summary>
		/// <param name="p_objAccount">Account component object</param>
		public Result RefreshAccountInformationViewer(IAccount p_objAccount)
		{
			// Both the account view and the account collection must be in CompList. If either is
			// missing, an Info-severity result is returned and no button, tab or title work runs.
			Result result = Result.Success;
			IAccount objAccountView = CompList.GetByID(m_COMPID_AccountView) as IAccount;
			IAccountCollection objCollAccount = CompList.GetByID(m_COMPID_AccountCollection) as IAccountCollection;
			if( objAccountView != null && objCollAccount != null)
			{
				// A null account skips the add and load, so the call only redraws buttons, tabs
				// and title for whatever CurrentIndex already points at.
				if(p_objAccount != null)
				{
					// The account is appended to the end, so CurrentIndex becomes the last slot.
					// For example, with two accounts already held, Count becomes 3 and
					// CurrentIndex becomes 2.
					objCollAccount.Add(p_objAccount);
					objAccountView.AccountKey = p_objAccount.AccountKey;
					result += objAccountView.LoadByKey();
					CurrentIndex = objCollAccount.Count - 1;
				}
				result += SetSearchText(objCollAccount.Count);
				
				// Button state follows position. At index 0, Previous is disabled and Next is
				// disabled only when the collection holds one account. At a later index, Previous
				// is enabled and Next is disabled only on the last entry. A negative CurrentIndex
				// matches neither branch and leaves both buttons as they were.
				if(CurrentIndex == 0)
				{
					result += DisablePreviousButton(true);	
					// The single-account test also requires success so far. When an earlier step
					// failed, the else branch runs and Next is enabled even if only one account is
					// held.
					if( result.IsSuccess && objCollAccount.Count == 1 )
					{					
						result += DisableNextButton(true);
					}
					else
					{
						result += DisableNextButton(false);
					}
				}
				else if(CurrentIndex > 0)
				{
					result += DisablePreviousButton(false);				
					// Unlike the index-0 branch, a failure at this point leaves the Next button
					// untouched.
					if(result.IsSuccess)
					{
						if(objCollAccount.Count - 1 == CurrentIndex)
						{
							result += DisableNextButton(true);
						}
						else
						{
							result += DisableNextButton(false);
						}
					}
				}
				
				// The default applet states are set whatever the outcome so far. The three steps
				// that follow are chained, so each runs only if every earlier step succeeded.
				SetDefaultAppletSates();
				if(result.IsSuccess)
				{
					// LoadOtherComponents records whether the loaded account is closed or
					// suspended before the tabs are redrawn.
					result += LoadOtherComponents();
				}
				if(result.IsSuccess)
				{
					result += RefreshTab();
				}
                if (result.IsSuccess)
                {
                    result += SetInformationGroupBoxTitle(false);
                }
			}
			else
			{
				// Replaces the running result rather than adding to it, so this Info result is the
				// only one returned.
				result = new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Info, "Account/AccountCollection Component is null in RefreshAccountInformationViewer");
			}
			return result;
		}

		/// <summary>
		/// This method will refresh the Tab controls
		/// </summary>		
		public Result RefreshTab()
		{
			Result result = Result.Success;

			// The direct cast means a component of another type throws here, while a missing one
			// gives null and the Info result below.
			IAccount objAccountView = (IAccount)CompList.GetByID(m_COMPID_AccountView);
			if(objAccountView != null)
			{
				// Reload Account in case some Billing process has updated the Account
				int nAccountKey = objAccountView.AccountKey;
				// Clear wipes the loaded fields, so the key is saved in a local first and written
				// back before LoadByKey. The reload's result is not added to result, so a failed
				// reload does not stop the refresh.
				objAccountView.Clear();
				objAccountView.AccountKey = nAccountKey;
				objAccountView.LoadByKey();

				// The information user control is swapped to AccountInformationViewerSwap.ascx
				// under PagePath before the title and the tab state are set.
				result += SwapView("uccInformationSwap", PagePath + "/AccountInformationViewerSwap.ascx");
			    if (result.IsSuccess)
			    {
			        string strTitle = null;
			        // InformationText is used as a format pattern whose {0} receives the account
			        // Number. For example, 'Account {0}' with Number 1001 gives 'Account 1001'. A
			        // null or empty string skips formatting but is still assigned to the title.
			        result += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref strTitle, this, "InformationText");

			        if (result.IsSuccess)
			        {
			            if ((strTitle != null) && (strTitle.Length > 0))
			            {
			                strTitle = string.Format(strTitle, objAccountView.Number);
			            }

			            // If the GBInformation group box is not found, the title is skipped
			            // without adding any result.
			            GroupBox accBox = (GroupBox) FindControl("GBInformation");
			            if (accBox != null)
			            {
			                accBox.GroupBoxTitle = strTitle;
			            }
			        }
			    }
				if (result.IsSuccess)
				{
					result += SetCustomTabVisibility();					
				}
				if(result.IsSuccess)
				{
					result += SetMaintenanceTabVisibility();
				}
				if(result.IsSuccess)
				{
					// The tab pane is required. If it is missing, result is replaced by an Error
					// result, which discards any earlier outcomes.
					TabPane tabPane = (TabPane)FindControl(m_TabPanelId);
					if(tabPane != null)
					{
						// Queues a client command that sets the ebCustomer field to the account's
						// Customer value.
						result += this.Page.AddCommand(new CmdSetControlValue(GetDecoratedName("ebCustomer"), objAccountView.Customer));
						// Restores the tab page last stored in state. On first use, 0 is stored
						// and the first page is shown. The stored value indexes Pages directly, so
						// it must be within the pane's page count.
						if( GetStateValue(m_CurrUtilInfoTabIndex) != null )
						{
							int currIndex = (int)GetStateValue(m_CurrUtilInfoTabIndex);
							tabPane.Current = tabPane.Pages[currIndex];
						}
						else
						{
							SaveStateValue(m_CurrUtilInfoTabIndex, 0);
							tabPane.Current = tabPane.Pages[0];					
						}
					}
					else
					{
						result = new Result(this, CustomCodes.ControlNotFound, 
							ResultSeverity.Error, " tpAccountInfo tab panel not found in RefreshTab().");
					}
				}
			}
			else
			{
				// Added with Info severity when the account view is not in CompList. None of the
				// swap, title or tab work runs.
				result += new Result(this, CustomCodes.ComponentIsNullFromCompList, 
					ResultSeverity.Info, 
					"Account component is null in RefreshTab()");
			}
			return result;
		}

		#endregion

		#region Event handler methods

        /// <summary>
        /// Launch account contacts applet
        /// </summary>
        /// <returns></returns>
		public Result OnClickLaunchAccountContactsInfo()
		{
			Result result = Result.Success;					

			int accountKey = NullDefault.IntDefault;
			// The contacts popup opens only if GetAccountKey succeeds. Its close callback is
			// OnPopupClose, not the contacts-specific handler below.
			result += GetAccountKey(out accountKey);

			if (result.IsSuccess )
			{
				result += CallChildApplet("Welririx.Billing.ManageAccountContactsApplet",new EventDelegate(OnPopupClose), accountKey, true, true, true);
			}

			// These four changed flags are saved whatever the outcome of the key lookup or the
			// popup call.
			SaveStateValue(m_ProfileContacts_changed, true);
			SaveStateValue(m_ProfileAccount_Changed, true);
			SaveStateValue(m_ProfileAccountValues_Changed, true);
			SaveStateValue(m_ProfileAttachments_Changed, true);
			
			return result;
		}

		/// <summary>
		/// Redraws the tabs after the contacts popup closes. The values passed in arrInfo are not
		/// read.
		/// </summary>
		public Result OnAccountContactsPopupClose(params object[] arrInfo)
		{
			Result result = Result.Success;		
			result += RefreshTab();
			return result;
		}

		/// <summary>
		/// Handler for Transfer Balance button
		/// </summary>
		public Result OnClickTransferBalance()
		{
			// The Transfer Balance popup needs the viewed account's key. Without the component, an
			// Info result is returned and no popup opens.
			Result result = Result.Success;
			IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;
			if( account != null )
			{
				result += CallChildApplet("Welririx.Billing.TransferBalanceApplet", 
					new EventDelegate(OnPopupClose), account.AccountKey);				
			}
			else
			{
				result += new Result(this, CustomCodes.ComponentIsNullFromCompList,
					ResultSeverity.Info, "Account component is null in OnClickTransferBalance()");

			}
			return result;
		}

		public Result OnPopupWaiveDepositCharge()
		{
			Result result = Result.Success;
			// The grid state is found by a partial control name. The key comes from the
			// gcDepositChargeKey cell of the first selected row. A missing grid, or a key of 1 or
			// less, opens no popup and returns Success.
			GridState grid = GetControlValueContaining("grdDepositCharge") as GridState;
			if(grid != null)
			{
				int depositChargeKey = Converter.CastToInt(grid.SelectedRows[0].Cells["gcDepositChargeKey"].Value);
				if(depositChargeKey > 1)
				{
					result += CallChildApplet("Welririx.Billing.WaiveDepositChargeApplet", new EventDelegate(OnPopupCloseWaiveDepositCharge), depositChargeKey );
				}					
			}
			return result;
		}
		/// <summary>
		/// Re-renders only the transactions tab after the waive popup closes, rather than running
		/// the full RefreshTab.
		/// </summary>
		public Result OnPopupCloseWaiveDepositCharge(params object[] keys)
		{
			Result result = Result.Success;
			result += RenderDynamicallyTransactionsTab();
			return result;
		}

		public Result OnClickEditCustomTab()
		{
			Result result = Result.Success;
			IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;
			if( account != null )
			{
				// The edit popup reports back through OnCloseEditCustomTab, which decides whether
				// a refresh is needed.
				result += CallChildApplet("Welririx.Billing.EditCustomTabApplet", new EventDelegate(OnCloseEditCustomTab), account.AccountKey);
			}
			else
			{
				result += new Result(this, CustomCodes.ComponentIsNullFromCompList,
					ResultSeverity.Info, "Account component is null in OnClickEditCustomTab()");

			}
			return result;
		}
		/// <summary>
		/// Refreshes only when the popup's first returned value reads "Refresh". The stored tab
		/// index is set to 4 first, so RefreshTab reopens the Custom page. Any other reply, or no
		/// values at all, leaves the view unchanged.
		/// </summary>
		public Result OnCloseEditCustomTab(params object[] keys)
		{
			Result result = Result.Success;
			bool bRefreshUCC = false;
			if((keys.Length > 0) && (keys[0].ToString().Equals("Refresh")))
			{				
				bRefreshUCC = true;
			}
			if(bRefreshUCC)
			{
				SaveStateValue(m_CurrUtilInfoTabIndex, 4);	//Custom
				result += RefreshTab();
			}
			return result;
		}

        public Result OnSignupForDirectDebit()
        {
            Result result = Result.Success;

            string title = NullDefault.StringDefault;
            string message = NullDefault.StringDefault;
            // Both strings are loaded up front, though they are used only by the dialog shown when
            // the feature switch is inactive.
            result += ServerApplication.Strings.LoadLocalString(ref title, this, "DirectDebitFeatureSwitchInactiveDialogTitle");
            result += ServerApplication.Strings.LoadLocalString(ref message, this, "DirectDebitFeatureSwitchInactiveMessage");

            // With the DirectDebit switch on, the confirm handler runs at once as if the user had
            // answered "Yes". Otherwise an OK/Cancel warning box routes the user's answer to the
            // same handler.
            if (FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.DirectDebit))
            {
                result += OnConfirmnSignupForDirectDebit(new object[] { "Yes" });
            }
            else
            {
                result += base.OpenMessageBox(message, CmdShowMessageBox.MessageBoxType.Warning, title, null, 500, 150, false, new EventDelegate(OnConfirmnSignupForDirectDebit), CmdShowMessageBox.MessageBoxButton.OkCancel);
            }

            return result;
        }

        public Result OnConfirmnSignupForDirectDebit(params object[] p_objInput)
        {
            Result result = Result.Success;

            // Only a "Yes" reply goes on. Any other reply returns Success with no action taken.
            if (p_objInput[0] != null && Welririx.Core.Converter.CastToString(p_objInput[0]).Equals("Yes"))
            {
                IAccount objAccountView = CompList.GetByID(m_COMPID_AccountView) as IAccount;

                // Only account keys above 1 open a popup. Any other key replaces result with an
                // Error result.
                if (objAccountView.AccountKey > 1)
                {
                    // A new collection is filtered on AccountDirectDebit.Account.AccountKey equal
                    // to the viewed account. Its count decides which applet opens.
                    IAccountDirectDebitCollection objAccDDCollection = ServerApplication.NewComponent("Welririx.Billing.AccountDirectDebitCollection", this.CurrentUser) as IAccountDirectDebitCollection;

                    DBOperativeCollection opCollAccDD = new DBOperativeCollection();
                    opCollAccDD.Add(new IDOperativeByCommonID("Billing", "AccountDirectDebit.Account.AccountKey", Welririx.Core.Data.ComparisonOperator.Equals, objAccountView.AccountKey));
                    result += objAccDDCollection.Load(opCollAccDD);

                    // A count equal to NullDefault.IntDefault opens the signup applet. Any other
                    // count opens the update applet for the existing direct debit data.
                    if (objAccDDCollection.Count == NullDefault.IntDefault)
                    {
                        result += CallChildApplet("Welririx.Billing.AccountDirectDebitSignupApplet", new EventDelegate(OnPopupClose), objAccountView.AccountKey);
                    }
                    else
                    {
                        result += CallChildApplet("Welririx.Billing.AccountDirectDebitUpdateApplet", new EventDelegate(OnPopupClose), objAccountView.AccountKey);
                    }
                }
                else
                {
                    result = new Result(this, AccountInformationViewerApplet.CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account Component is empty in OnSignupForDirectDebit()");
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike the signup path, this goes straight to the update applet without loading the
        /// direct debit records.
        /// </summary>
        public Result OnViewDirectDebitInfo()
        {
            Result result = Result.Success;

            IAccount objAccountView = CompList.GetByID(m_COMPID_AccountView) as IAccount;

            if (objAccountView.AccountKey > 1)
            {
                result += CallChildApplet("Welririx.Billing.AccountDirectDebitUpdateApplet", new EventDelegate(OnPopupClose), objAccountView.AccountKey);
            }
            else
            {
                result = new Result(this, AccountInformationViewerApplet.CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account Component is empty in OnViewDirectDebitInfo()");
            }
            return result;
        }

		#endregion	


        #region CallWaterMeterServiceViewerApplet
        /// <summary>
        /// Starts from default dates and zero offsets. ModifyServiceStartStopForMeter then adjusts
        /// these by ref for the given account and meter, and the results are passed to the water
        /// meter summary viewer, which opens with no close handler.
        /// </summary>
        private Result CallWaterMeterServiceViewerApplet(IAccount account, int compKey)
        {
            Result result = Result.Success;
            int nAccountKey = account.AccountKey;
            DateTime serviceStartDate = NullDefault.DateTimeDefault;
            DateTime serviceStopDate = NullDefault.DateTimeDefault;
            string appletName = "Welririx.AssetManagement.Water.WaterMeterSummaryInfoViewerApplet";
            int installDateOffset = 0;
            int removeDateOffset = 0;
            MultipleMeterPopupApplet.ModifyServiceStartStopForMeter(account, compKey, ref installDateOffset, ref removeDateOffset, ref serviceStartDate, ref serviceStopDate);
            result += CallChildApplet(appletName, null, compKey, serviceStartDate, serviceStopDate, false, installDateOffset, removeDateOffset, nAccountKey);            
            return result;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// This method will get pending and not completed work orders
        /// </summary>
        /// <returns></returns>
        private Result GetUncompletedWOs()
        {
            // Only checks that the account view and the pending work order collection are in
            // CompList. It adds an Info result for whichever is missing and loads no data.
            Result result = Result.Success;

            IAccount objAccountView = (IAccount)CompList.GetByID(m_COMPID_AccountView);
            if (objAccountView != null)
            {
                IWorkOrderCollection objWorkOrderCollForIssues = (IWorkOrderCollection)CompList.GetByID(m_CompId_PendingWorkOrderCollection);
                if (objWorkOrderCollForIssues == null)
                {
                    result += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Info,
                        "WorkOrder is missing from the CompList in GetUncompletedWOs().");
                }
            }
            else
            {
                result += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Info,
                    "Account is missing from the CompList in GetUncompletedWOs().");
            }

            return result;
        }

        
        /// <summary>
        /// This methods takes the search string and separates it into individual words .
        /// The delimiter being considered is space.
        /// </summary>
        /// <param name="strSearchText"></param>		
        /// <param name="arrayWords"></param>		
        /// <returns></returns>
        private Result SeparateStringInWords(string strSearchText, ref ArrayList arrayWords)
        {
            // Words are appended to the caller's list, which is not cleared first. A null input
            // throws at Trim and is returned through the catch as an Info result carrying the
            // exception.
            Result result = Result.Success;            
            int nFindSpace = 0;
            int nStartFrom = 0;
            try
            {
                #region Extract each part of the search text

                // Trimming keeps the last character from being a space, so nFindSpace never
                // reaches Length and the loop ends only after IndexOf returns -1.
                strSearchText = strSearchText.Trim();

                if (strSearchText.Length > 0)
                {
                    // Each pass takes the text from nStartFrom up to the next space. Once no space
                    // is left, the remainder is added. For example, 'ab cd' adds 'ab' (space at 2,
                    // next start 3) and then 'cd'. Two spaces in a row add an empty entry, because
                    // the gap between them trims to ''.
                    while (nFindSpace > -1 && nFindSpace < strSearchText.Length)
                    {
                        nFindSpace = strSearchText.IndexOf(" ", nStartFrom);
                        if (nFindSpace != -1)
                        {
                            arrayWords.Add(strSearchText.Substring(nStartFrom, nFindSpace - nStartFrom).Trim());
                            nStartFrom = nFindSpace + 1;
                        }
                        else
                        {
                            arrayWords.Add(strSearchText.Substring(nStartFrom).Trim());
                        }
                    }
                }
                #endregion End Extract
            }
            catch (Exception exc)
            {
                result += new Result(this, 4L,
                    ResultSeverity.Info, Converter.CastToString(exc.Message) + " in SeparateStringInWords()", exc);
            }
            return result;
        }

        /// <summary>
        /// Method to return the index of the first displayable account.
        /// This current algorithm involves the latest open account (or 
        /// later accounts that the user has no permissions to see) and perhaps extends
        /// to the latest account with move in date prior to today or with Date NullDate(which is assumed to be the case when NullDefault.DateTimeDefault is the date
        /// i.e. FQA case)
        /// </summary>
        /// <returns>
        /// Index of the first displayable account
        /// </returns>
        private int GetFirstDisplayAccountIndex()
        {
            // i stays 0 when no account qualifies, so the first entry of the collection is the
            // fallback.
            int i = 0;
            IAccountCollection objCollAccount = CompList.GetById<IAccountCollection>(m_COMPID_AccountCollection);
            // The collection is wrapped as a sequence, and each query below takes the last match
            // in collection order, so later entries win.
            IEnumerable<IAccount> accountCollectionAsIEnumerable = from IAccount n in objCollAccount select n;
            // First choice: the last Active account whose open date, compared by date part only,
            // is on or before today and is not the default date.
            IAccount displayableAccount = (from x in accountCollectionAsIEnumerable where x.OpenDate.Date <= DateTime.Today && x.OpenDate != NullDefault.DateTimeDefault && x.Status == AccountStatus.Active select x).LastOrDefault();
            // if users don't have permissions to view active accounts, use the latest open account
            if (displayableAccount == null)
            {
                // Second choice drops the status test. Here the full OpenDate is compared with
                // today at midnight, so an account opened today with a later time part does not
                // match.
                displayableAccount = (from x in accountCollectionAsIEnumerable where x.OpenDate <= DateTime.Today && x.OpenDate != NullDefault.DateTimeDefault select x).LastOrDefault();
            }
            // if no open accounts exist,attempt to use the latest account with moveindate prior to today.
            if (displayableAccount == null)
            {
                // Third choice looks only at MoveInDate, with no check on the open date or status.
                displayableAccount = (from x in accountCollectionAsIEnumerable where x.MoveInDate <= DateTime.Today select x).LastOrDefault();
            }
            // We currently don't use the default account i.e. account with the latest move in date.
            if (displayableAccount != null)
            {
                IComponent objFoundAccount = null;
                // FindByKey writes the found account's position into i by ref.
                objCollAccount.FindByKey(displayableAccount.AccountKey, ref objFoundAccount, ref i);
            }
            return i;
        }

        /// <summary>
        /// This method will load all other expensive component in each of the tab page
        /// </summary>
        /// <param name="tabIndex">current tab index</param>
        /// <returns></returns>
        private Result LoadTabComponents(Int32 tabIndex)
        {
            // tabIndex selects what loads: 0 utility, 1 consumption values, 2 transactions, 3
            // delinquency and collection. Any other value loads nothing and returns Success. The
            // unboxing casts on GetStateValue need each flag to be saved as a bool beforehand, or
            // they throw.
            Result result = Result.Success;
            IAccount objAccountView = (IAccount)CompList.GetByID(m_COMPID_AccountView);

            if( tabIndex.Equals(0) )	//Utility information
            {
                // The current bill loads only while SVCurrentBillLoaded is false. The flag is set
                // even when the load failed, so a failed load is not retried here.
                if (!((bool)GetStateValue(SVCurrentBillLoaded)))
                {
                    IBill objBillCurrent = (IBill)CompList.GetByID(m_COMPID_CurrentBill);
                    if (result.IsSuccess)
                    {
                        objBillCurrent.Clear();
                        objBillCurrent.Account.AccountKey = objAccountView.AccountKey;
                        result += objBillCurrent.LoadCurrentBill();

                        SaveStateValue(SVCurrentBillLoaded,true);
                    }
                }

                //Clear the RouteAddress component
                IRouteAddresses objRouteAddresses = (IRouteAddresses) CompList.GetByID(m_CompID_RouteAddresses);
                // The route address component is cleared and m_RouteSearched reset on every visit
                // to this tab, unlike the guarded bill and payment loads.
                if (result.IsSuccess)
                {            
					SaveStateValue(m_RouteSearched,false);
                    result += objRouteAddresses.Clear();
                }


                // The last payment loads once per flag, in the same way as the current bill.
                if (result.IsSuccess && !((bool)GetStateValue(SVLastPaymentLoaded)) )
                {
                    IPayment objLastPayment = (IPayment)CompList.GetByID(m_COMPID_LastPayment);
                    objLastPayment.Clear();
                    objLastPayment.Account.AccountKey = objAccountView.AccountKey;
                    result += objLastPayment.LoadLastPayment();

                    SaveStateValue(SVLastPaymentLoaded,true);
                }

                //CDR Integration
                if (result.IsSuccess && CurrentUser.HasPurchasedServerLicense(CDRBillingLicense)
                    && (CurrentUser.HasPurchasedServerLicense("CDR Building Permits") ||
                        CurrentUser.HasPurchasedServerLicense("CDR Planning") ||
                        CurrentUser.HasPurchasedServerLicense("CDR Project") ||
                        CurrentUser.HasPurchasedServerLicense("CDR Code Enforcement") ||
                        CurrentUser.HasPurchasedServerLicense("CDR Licensing") ||
                        CurrentUser.HasPurchasedServerLicense("CDR Trade Licensing") ||
                        CurrentUser.HasPurchasedServerLicense("CDR Use")))
                {
                    // CDR data is fetched only when the CDR billing license and at least one of
                    // the listed CDR module licenses are held. Open and closed applications are
                    // stored in state as DataSets, while the pending-activities DataSet is stored
                    // as it was created.
                    IApplicationCollection objApplicationCollection = (IApplicationCollection)ServerApplication.NewComponent("Welririx.CDR.ApplicationCollection", CurrentUser);
                    DataSet objOARecords = new DataSet(), objCARecords = new DataSet(), objPendingActivities = new DataSet();
                    if (objApplicationCollection != null)
                    {
                        if (result.IsSuccess)
                        {
                            result += objApplicationCollection.GetOpenApplicationsByAccount(objAccountView.AccountKey, ref objOARecords);
                        }
                        if (result.IsSuccess)
                        {
                            result += objApplicationCollection.GetClosedApplicationsByAccount(objAccountView.AccountKey, ref objCARecords);
                        }
                        if (result.IsSuccess)
                        {
                            SaveStateValue(m_OpenCDRAppl_ds, objOARecords);
                            SaveStateValue(m_ClosedCDRAppl_ds, objCARecords);
                            SaveStateValue(m_PendCDRActivities_ds, objPendingActivities);
                        }
                    }
                    else
                    {
                        // Replaces the running result when the CDR collection cannot be created.
                        result = new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Info, "CDR ApplicationCollection Component is null in LoadOtherComponents()");
                    }
                }
            }
            else if (tabIndex.Equals(1))	//Consumption value
            {
                if (result.IsSuccess )
                {
                    // The first row of a new setup collection is copied into the CompList
                    // component. An empty collection leaves that component unchanged.
                    IConsumptionValueTitleSetup objConsumptionValueTitleSetup = (IConsumptionValueTitleSetup)CompList.GetByID(m_CompID_ConsumptionValueTitleSetup);
                    if(objConsumptionValueTitleSetup != null)
                    {
                        IConsumptionValueTitleSetupCollection objConsumptionValueTitleSetupColl = 
                            (IConsumptionValueTitleSetupCollection)ServerApplication.NewComponent("Welririx.Billing.ConsumptionValueTitleSetupCollection", this.CurrentUser.UserInfo);
                        result += objConsumptionValueTitleSetupColl.GetConsumptionValueTitleSetup();

                        if (result.IsSuccess && objConsumptionValueTitleSetupColl.Count > 0)
                        {
                            objConsumptionValueTitleSetup.CopyFrom(objConsumptionValueTitleSetupColl[0]);
                        }
                    }
                    else
                    {
                        result = new Result( this, CustomCodes.ComponentIsNullFromCompList, 
                            ResultSeverity.Error, "ConsumptionValueTitleSetup Component was null in LoadOtherComponents().");
                    }
                }
            }
            else if (tabIndex.Equals(2))	//Transactions
            {
                if (result.IsSuccess)
                {
                    IAccountTradeWaste objAccountTradeWaste = (IAccountTradeWaste)CompList.GetByID(m_CompID_AccountTradeWaste);
                    // The trade waste component is cast and used without a null check, unlike the
                    // aging blocks setup below.
                    result += objAccountTradeWaste.GetLastTradeWasteByAccountKey(objAccountView.AccountKey);                    
                }               
                if (result.IsSuccess)
                {
                    IAgingBlocksSetup objAgingBlocksSetup = (IAgingBlocksSetup)CompList.GetByID(m_CompID_AgingBlocksSetup);
                    if(objAgingBlocksSetup != null)
                    {
                        // The aging blocks setup is always loaded by the stored m_AgingBlocksKey,
                        // not by anything on the account.
                        objAgingBlocksSetup.AgingBlocksKey = m_AgingBlocksKey;
                        result += objAgingBlocksSetup.LoadByKey();
                    }
                    else
                    {
                        result = new Result( this, CustomCodes.ComponentIsNullFromCompList, 
                            ResultSeverity.Error, "AgingBlockSetup Component was null in LoadOtherComponents().");
                    }
                }
                if (result.IsSuccess )
                {
                    // Both bills reload unless both flags are already true. A current bill loaded
                    // on tab 0 is therefore loaded again here when the prior bill has not been
                    // loaded yet.
                    if (!((bool)GetStateValue(SVCurrentBillLoaded) && (bool)GetStateValue(SVPriorBillLoaded)))
                    {
                        IBill objBillCurrent = (IBill)CompList.GetByID(m_COMPID_CurrentBill);
                        objBillCurrent.Clear();
                        objBillCurrent.Account.AccountKey = objAccountView.AccountKey;
                        result += objBillCurrent.LoadCurrentBill();

						SaveStateValue(SVCurrentBillLoaded,true);

                        IBill objBillPrior = (IBill)CompList.GetByID(m_COMPID_PriorBill);
                        objBillPrior.Clear();
                        // The prior bill key comes from the current bill's PreviousBill, so the
                        // current bill has to be loaded first.
                        objBillPrior.BillKey = objBillCurrent.PreviousBill.BillKey;
                        result += objBillPrior.LoadByKey();

						SaveStateValue(SVPriorBillLoaded,true);
				
                    }
                }
                // The last payment shares the SVLastPaymentLoaded flag with tab 0, so whichever
                // tab is opened first performs the load.
                if (result.IsSuccess&& !((bool)GetStateValue(SVLastPaymentLoaded)))
                {
                    IPayment objLastPayment = (IPayment)CompList.GetByID(m_COMPID_LastPayment);
                    objLastPayment.Clear();
                    objLastPayment.Account.AccountKey = objAccountView.AccountKey;
                    result += objLastPayment.LoadLastPayment();

					SaveStateValue(SVLastPaymentLoaded,true);
				}
            }
            else if (tabIndex.Equals(3))	//Delinquency & Collection
            {
                IDelinquencyHistoryCollection objDelinquencysHistory = (IDelinquencyHistoryCollection)CompList.GetByID(m_CompID_DelinquencysHistoryCollection);
                IDelinquencyHistoryCollection objCollectionsHistory = (IDelinquencyHistoryCollection)CompList.GetByID(m_CompID_CollectionHistoryCollection);
                IDelinquencyHistoryCollection objLiensHistory = (IDelinquencyHistoryCollection)CompList.GetByID(m_CompID_LienHistoryCollection);
                IDelinquencyHistoryCollection objDelinquencyHistory = (IDelinquencyHistoryCollection)CompList.GetByID(m_CompID_DelinquencyHistoryCollection);

                // The MaxUnPagedRecordLoad setting caps all four history loads below.
                Welririx8Config welririx8Config = (Welririx8Config)ServerApplication.ConfigContext.GetConfig("Welririx8");

                Int32 maxHistoryRecords = welririx8Config.Config.MaxRecords.MaxUnPagedRecordLoad;

                if (result.IsSuccess)
                {
					// This collection is filtered through its Account property and a general Load.
					// The other three use account-key load methods. Every collection has auto
					// paging turned off and the same record cap.
					objDelinquencyHistory.Account = objAccountView.AccountKey;

					objDelinquencyHistory.AutoPage = false;
					objDelinquencyHistory.MaxRecords = maxHistoryRecords;
					result += objDelinquencyHistory.Load();

					objDelinquencysHistory.AutoPage = false;
					objDelinquencysHistory.MaxRecords = maxHistoryRecords;
					result += objDelinquencysHistory.LoadAccountDelinquencyHistoryByAccountKey(objAccountView.AccountKey);

					objCollectionsHistory.AutoPage = false;
					objCollectionsHistory.MaxRecords = maxHistoryRecords;
					result += objCollectionsHistory.LoadAccountCollectionHistoryByAccountKey(objAccountView.AccountKey);

					objLiensHistory.AutoPage = false;
					objLiensHistory.MaxRecords = maxHistoryRecords;
					result += objLiensHistory.LoadAccountLienHistoryByAccountKey(objAccountView.AccountKey);
                }
            }            
            return result;
        }

        /// <summary>
        /// This method loads additional load viewer components which are used across
        /// all tab pages.
        /// </summary>
        /// <returns></returns>
        private Result LoadOtherComponents()
        {
            Result result = Result.Success;									
            IAccount objAccountView = (IAccount)CompList.GetByID(m_COMPID_AccountView);

            #region Closed Account
            if(result.IsSuccess)
            {								
				// Closed or Suspend status sets SVClosedAccount to true. Other statuses leave the
				// flag as it was, since it is never cleared here.
				if((objAccountView.Status == AccountStatus.Closed || objAccountView.Status == AccountStatus.Suspend ) )
                {					
					SaveStateValue(SVClosedAccount,true);
                }
            }
            #endregion	
				
            return result;
        }

        #endregion Private Methods

        /// <summary>
        /// Loads the appropriate tab page based on the Tab index.
        /// </summary>
        /// <returns></returns>
        private Result LoadTabPage()
        {
            Result result = Result.Success;
            // The decorated name of ebCustomer supplies the client-side prefix. When it starts
            // with '_ctl', the text up to and including the first underscore at or after index 3
            // is kept, so '_ctl0_ebCustomer' gives '_ctl0_' (underscore at 5). Otherwise the
            // prefix is empty.
            string m_decoratedName = GetDecoratedName("ebCustomer");
            if (m_decoratedName != null && m_decoratedName.StartsWith("_ctl"))
                m_decoratedName = m_decoratedName.Substring(0, m_decoratedName.IndexOf("_", 3) + 1);
            else
                m_decoratedName = "";

            // The stored value must be a boxed Int32. Index 0 and unknown values queue no command,
            // which leaves the tab pane's current page as it is.
            Int32 tabIndex = (Int32)GetStateValue(m_CurrUtilInfoTabIndex);
            switch (tabIndex)
            {
                case 0: //Utility information
                    break;
                case 1: //Account information
                    result += Page.AddCommand(new CmdSetCurrentTab(m_decoratedName + m_TabPanelId, m_ProfileTabId));
                    break;
                case 2: //Transaction/Billing
                    result += Page.AddCommand(new CmdSetCurrentTab(m_decoratedName + m_TabPanelId, m_TransactionsTabId));
                    break;
                case 4: //Custom
                    result += Page.AddCommand(new CmdSetCurrentTab(m_decoratedName + m_TabPanelId, m_CustomTabId));
                    break;
                case 3: //Delinquency
                    result += Page.AddCommand(new CmdSetCurrentTab(m_decoratedName + m_TabPanelId, m_DelinquencyTabId));
                    break;
                case 5: //Maintenance and Notes
                    result += Page.AddCommand(new CmdSetCurrentTab(m_decoratedName + m_TabPanelId, m_MaintenanceTabId));
                    break;

                default:	//default Utility info
                    break;
            }			
            return result;
        }

        #region Display message for upgrade
        private Result DisplayMessage(string sMsgID)
        {
            Result result = Result.Success;

            string strMsg = null;			
            if (Welririx.Core.ServerApplication.Strings != null)
            {
                // If the string table is unavailable, result stays Success and no box opens. The
                // message box call's own result is not added.
                result = Welririx.Core.ServerApplication.Strings.LoadLocalString(ref strMsg, this, sMsgID);
            }

            if (result.IsSuccess && strMsg != null && strMsg.Length > 0)
            {
                base.OpenMessageBox(strMsg);
            }
            return result;
        }
        private Result DisplayMessage(string sMsgID, string sExtra)
        {
            Result result = Result.Success;

            string strMsg = null;
            if (Welririx.Core.ServerApplication.Strings != null)
            {
                result = Welririx.Core.ServerApplication.Strings.LoadLocalString(ref strMsg, this, sMsgID);
            }

            if (result.IsSuccess && strMsg != null && strMsg.Length > 0)
            {
                if (sExtra != null && sExtra.Length > 0)
                {
                    // sExtra fills the pattern's {0}. An empty or null extra shows the pattern
                    // text unformatted.
                    strMsg = string.Format(strMsg, sExtra);
                }
                base.OpenMessageBox(strMsg);
            }
            return result;
        }
        #endregion

        #region Disable/ Enable Account Navigation Bar
        /// <summary>
        /// Disables or enables Previous, Next and the map drawer button together, queuing one
        /// client command for each.
        /// </summary>
        private Result DisableNavigationBarButtons(bool Disable)
        {
            Result result = Result.Success;

            result += Page.AddCommand(new CmdSetInternalButtonDisabled("btnViewPrev", Disable));
            result += Page.AddCommand(new CmdSetInternalButtonDisabled("btnViewNext", Disable));
            result += Page.AddCommand(new CmdSetInternalButtonDisabled("MapDrawerButton", Disable));


            return result;
        }

        private Result DisableNextButton(bool Disable)
        {
            Result result = Result.Success;
            // Only the Next button is changed. The Previous button is set through
            // DisablePreviousButton instead.
            result += Page.AddCommand(new CmdSetInternalButtonDisabled("btnViewNext", Disable));
            return result;
        }
        #endregion
    }
}
