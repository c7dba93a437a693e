/*
 * Drives an account search page built on the search applet base. On first load it hides
 * utility-only search fields when the server lacks the utility billing license, then fills the
 * account-status list from billing configuration and preselects the user's saved status.
 * PerformSearch turns the status, delinquency and customer inputs into a collection of where
 * conditions and hands it to the base search. Popup handlers open child applets for account-number
 * and water-meter lookup and copy the first selected row back into the form. The bulk actions
 * gather account keys from the selected grid rows, check a configured count limit, open a bulk
 * popup, and re-run the search when it closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Prefs;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.Core.Data;
using Welririx.Search;
using Welririx.Core.ConfigurationNew.Derived.Billing;
using Welririx.Core.ConfigurationNew.Derived.Core;

namespace Welririx.Billing
{
    /// <summary>
    /// This class retrieves accounts based on search criteria that can include account attributes shared between various classes/pages.
    /// </summary>
    public class LookupAccountApplet : SearchApplet
    {
        //--- ResultCodes
        public struct ResultCodesApplet
        {
            /// <summary>
            /// Codes attached to Result objects this applet creates; FAILEDOperation is the one
            /// used, for exceptions caught while splitting customer text and while filling the
            /// status list.
            /// </summary>
            public const long NULLControlReference = 0;
            public const long ERRORLoadingDOMObject = 1;
            public const long FAILEDOperation = 2;
        }

        #region Constants

        /// <summary>
        /// Serves as the billing config key, the preference category and the product family of
        /// every search field condition built here.
        /// </summary>
        private const string m_PRODUCTFAMILYBilUtil = "Billing";
        private const string m_PRODUCTFAMILYResources = "Resources";
        private const string m_ACCOUNTNOPopUpMoniker = "Welririx.Billing.AccountNumberPopupApplet";
        private const string m_WATERMETERPopupMoniker = "Welririx.AssetManagement.AssetControl_GenericApplet";
        private const string m_PAYMENTBATCHInfoViewerMoniker = "Welririx.Billing.PaymentBatchInfoViewerApplet";
        private const string m_PAYMENTInfoViewerMoniker = "Welririx.Billing.PaymentInfoViewerApplet";
        private const string m_ACCOUNTInfoViewerMoniker = "Welririx.Billing.AccountInformationViewerApplet";
        /// <summary>
        /// Status value meaning no status filter; it is also the drop-down default when no
        /// preference is saved.
        /// </summary>
        private const string m_AcctStatus_All = "All";
        /// <summary>
        /// Passed unchanged as the last argument of the water meter popup call.
        /// </summary>
        private const int m_AssetType = 42;
        /// <summary>
        /// License name checked in InitialLoad; without it the utility search fields are hidden.
        /// </summary>
        private const string m_UtilityBilling_Lic = "Utility Billing";
        #endregion

        #region Properties

        /// <summary>
        /// InitView hands this path to the base to load the page's controls.
        /// </summary>
        protected override string PageUrl
        {
            get
            {
                return base.PagePath + "/LookupAccount.ascx";
            }
        }

        #endregion

        #region Constructor
        public LookupAccountApplet()
        {
            // The page is created with validation mode off.
            this.PageValidationMode = PageValidationMode.Off;
        }
        #endregion

        #region Public Methods

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }

        /// <summary>
        /// Define the graphical display.
        /// </summary>
        /// <returns></returns>
        public override Result InitView()
        {
            Result result = Result.Success;
            // Passing false with the page URL lets the base build the view from
            // LookupAccount.ascx.
            result += base.InitView(false, this.PageUrl);
            return result;
        }

        /// <summary>
        /// Overridden from the Base class SearchApplet.
        /// The base applet contains "Fields" which includes the lists and like controls.
        /// </summary>
        /// <returns></returns>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            // The base load runs first so the controls exist before they are hidden or filled
            // below.
            result += base.InitialLoad();

            if (!CurrentUser.HasPurchasedServerLicense(m_UtilityBilling_Lic))
            {
                //hide utility fields if not purchased
                result += SetUtilityFieldVisibility();
            }

            // The status list is filled only when every earlier step succeeded, so a failed base
            // load leaves the drop-down empty.
            if (result.IsSuccess == true)
                result += FillDropDownBoxes();

            return result;
        }

        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            result += base.SetDefaultValues();
            return result;
        }

        /// <summary>
        /// Specifies the search and data binding process.
        /// </summary>
        /// <returns></returns>
        public override Result PerformSearch()
        {
            // Each filled-in criterion adds one condition to whereCollection; empty inputs add
            // nothing, so a blank form searches with no extra conditions.
            Result result = Result.Success;
            String status = NullDefault.StringDefault;
            String customerID = NullDefault.StringDefault;

            DBOperativeCollection whereCollection = new DBOperativeCollection();

            //this tells the search to return distinct search results
            this.UseDistinctSelect = true;

            // Pull all the status controls.
            status = Converter.CastToString(GetControlValueContaining("ddAccountStatus"));
            // With "All" selected no status condition is added; any other value becomes a Like
            // match on Account.Status.
            if (status != m_AcctStatus_All) //allow viewing all statuses
            {
                whereCollection.Add(new IDOperativeByCommonID(m_PRODUCTFAMILYBilUtil, "Account.Status", ComparisonOperator.Like, status));
            }

            // Each delinquency code maps to one Y flag: B bankrupt, D delinquency, C collections,
            // L lien. A null value or any other code adds no condition.
            String delStatus = this.GetControlValueContaining<String>("ddDelinquencyStatus");
            if (delStatus != null)
            {
                switch (delStatus)
                {
                    case ("B"):
                        whereCollection.Add(new IDOperativeByCommonID(m_PRODUCTFAMILYBilUtil, "Account.IsBankrupt", ComparisonOperator.Like, "Y"));
                        break;
                    case ("D"):
                        whereCollection.Add(new IDOperativeByCommonID(m_PRODUCTFAMILYBilUtil, "Account.IsInDelinquency", ComparisonOperator.Like, "Y"));
                        break;
                    case ("C"):
                        whereCollection.Add(new IDOperativeByCommonID(m_PRODUCTFAMILYBilUtil, "Account.IsInCollections", ComparisonOperator.Like, "Y"));
                        break;
                    case ("L"):
                        whereCollection.Add(new IDOperativeByCommonID(m_PRODUCTFAMILYBilUtil, "Account.IsInLien", ComparisonOperator.Like, "Y"));
                        break;
                }
            }
            // An empty customer box skips the customer filter entirely.
            customerID = Converter.CastToString(this.GetControlValueContaining("ebCustomer"));

            if (customerID.Length > 0)
            {
                bool srchWithWildcard = false;

                if (srchWithWildcard == false)
                {
                    // The text is checked for a % sign; srchWithWildcard ends up true only when
                    // none is found.
                    int wildCardIndex = customerID.IndexOf("%");
                    if (wildCardIndex == -1)
                        srchWithWildcard = true;
                }

                // Without a %, the text is split on spaces and each word becomes a Contains match
                // on Account.Customer, all placed in one nested group; with a %, the whole text is
                // one StartsWith match.
                if (srchWithWildcard == true)
                {
                    DBOperativeCollection whereCollectionName = new DBOperativeCollection();
                    ArrayList words = new ArrayList();
                    // For example, "ann lee" yields the words "ann" and "lee", giving two Contains
                    // conditions inside the nested group.
                    result += SeparateStringInWords(customerID, ref words);
                    if (words.Count > 0)
                    {
                        for (int i = 0; i < words.Count; i++)
                            whereCollectionName.Add(new IDOperativeByCommonID(m_PRODUCTFAMILYBilUtil, "Account.Customer", ComparisonOperator.Contains, words[i].ToString().Trim()));
                    }
                    whereCollection.Add(new IDOpNestCollection(whereCollectionName));
                }
                else
                {
                    whereCollection.Add(new IDOperativeByCommonID(m_PRODUCTFAMILYBilUtil, "Account.Customer", ComparisonOperator.StartsWith, customerID));
                }
            }


            // The results tab is switched to List before searching so the grid is shown; the
            // command is skipped when no Page is attached.
            if (this.Page != null)
            {
                this.Page.AddCommand(new CmdSetCurrentTab("_ctl0_grdSearchTabPane", "List"));
            }
            // The base search runs with the gathered conditions; its result is merged into the one
            // returned.
            result += PerformSearchAddingWhereOps(whereCollection);

            return result;
        }

        /// <summary>
        /// Set the ddStatus preference
        /// </summary>
        public void OnSelectAccountStatus()
        {
            // The chosen status is saved as a user preference, which FillDropDownBoxes reads back
            // to preselect it on the next load.
            String status = Converter.CastToString(this.GetControlValueContaining("ddAccountStatus"));
            CurrentUser.Preferences.Set(status, "Welririx8", m_PRODUCTFAMILYBilUtil, "LookupAccountStatus");
        }


        public Result OnAccountNumberCustomPopupClick()
        {
            Result result = Result.Success;

            // The current account box text is handed to the popup as its starting value.
            string strAcct = Converter.CastToString(GetControlValue(GetDecoratedName("ebAccountNo")));

            // OnAccountNumberPopupClosed is registered as the callback that receives the popup's
            // selection.
            result += CallChildApplet(m_ACCOUNTNOPopUpMoniker, new EventDelegate(OnAccountNumberPopupClosed), strAcct);

            return result;
        }

        public Result OnAccountNumberPopupClosed(params object[] p_SelectedAccountInfo)
        {
            Result result = Result.Success;

            // Only the first argument is read, and only when it is a GridState; otherwise the form
            // is left unchanged.
            if (p_SelectedAccountInfo.Length > 0)
            {
                GridState grid = p_SelectedAccountInfo[0] as GridState;
                if (grid != null)
                {
                    // The grid must hold at least one selected row; only the first one is used.
                    GridState.GridRow row = grid.SelectedRows[0];
                    string acctNo = Converter.CastToString(row.Cells["Account.Number"].Value);
                    // The account number goes into the control named by VContext.SourceID, and
                    // that call's result replaces the running result.
                    result = SetControlValue(VContext.SourceID, acctNo);
                }
            }
            return result;
        }

        /// <summary>
        /// Open the water meter lookup popup for the entered meter ID.
        /// </summary>
        /// <returns></returns>
        public Result OnClickWaterMeterPopup()
        {
            // A null meter ID opens no popup and returns success.
            string meterNo = this.GetControlValContaining<String>("ebWaterMeterID");
            // The popup gets the meter text, the "Water Meter" label and m_AssetType, with
            // OnWaterMeterPopupClosed as the callback.
            if (meterNo != null)
                return CallChildApplet(m_WATERMETERPopupMoniker, new EventDelegate(OnWaterMeterPopupClosed), meterNo, "Water Meter", m_AssetType);
            return Result.Success;
        }

        /// <summary>
        /// Put the ID of the first selected water meter into the meter ID box.
        /// </summary>
        /// <param name="p_SelectedAsset">The grid state of the asset lookup.</param>
        /// <returns></returns>
        public Result OnWaterMeterPopupClosed(params object[] p_SelectedAsset)
        {
            Result result = Result.Success;
            // The argument array must be non-null, non-empty and start with a GridState before any
            // row is read.
            if (p_SelectedAsset != null && p_SelectedAsset.Length > 0 && p_SelectedAsset[0] is GridState)
            {
                GridState grid = p_SelectedAsset[0] as GridState;
                if (grid != null)
                {
                    // Only the first selected row is used, so the grid must hold at least one
                    // selected row.
                    GridState.GridRow row = grid.SelectedRows[0];
                    object id = row.Cells["Asset.ID"].Value;
                    object key = row.Cells["Asset.AssetKey"].Value;
                    // The meter ID is written back only when the row has both an asset ID and an
                    // asset key.
                    if (id != null && key != null)
                        result += SetControlValueContaining("ebWaterMeterID", id);
                }
            }
            return result;
        }

        public Result UpdateSelectedAccounts()
        {
            Result res = Result.Success;

            // Reads the state of the search results grid, whose selected rows supply the accounts
            // to update.
            GridState grid = GetControlValContaining<GridState>("grdSearch");

            // A missing grid is treated as a setup error and thrown rather than returned as a
            // Result.
            if (grid == null)
            {
                throw new InvalidOperationException("Grid does not exist for bulk update operation");
            }

            // With no rows selected, the user gets the SelectAccounts message and no popup opens.
            if (grid.SelectedRows.Count > 0)
            {
                List<int> lstAccounts = new List<int>();

                // For each selected row, the first cell bound to Account.AccountKey (matched
                // case-insensitively) is parsed as an int and collected; its value must parse as
                // an integer.
                foreach (GridState.GridRow row in grid.SelectedRows)
                {
                    if (res.HasFailed)
                    {
                        break;
                    }
                    // Rows add no key when the grid has no primary column.
                    if (grid.PrimaryColumn != null)
                    {
                        foreach (GridState.GridCell cell in row.Cells)
                        {
                            if (String.Compare(cell.Column.Bind, "Account.AccountKey", true) == 0)
                            {
                                lstAccounts.Add(Int32.Parse(cell.Value.ToString()));
                                break;
                            }
                        }
                    }
                }
                if (res.IsSuccess)
                {
                    BillingConfig billingConfig = (BillingConfig)ServerApplication.ConfigContext.GetConfig(m_PRODUCTFAMILYBilUtil);
                    int maximumNumOfItems = 0;
                    // When MaximumRecords is absent, the limit stays 0.
                    if (!object.ReferenceEquals(null, billingConfig.MaximumRecords))
                    {
                        maximumNumOfItems = billingConfig.MaximumRecords.BulkUpdates;
                    }

                    // A limit of 0 means no limit; for example, with BulkUpdates set to 50, 50
                    // keys open the popup and 51 show the MaximumUpdateRecords message instead.
                    if ((maximumNumOfItems == 0) || (lstAccounts.Count <= maximumNumOfItems))
                    {
                        // The collected account keys go to the bulk update popup, with
                        // AccountBulkUpdatePopupClosed as its callback.
                        res = CallChildApplet("Welririx.Billing.BulkUpdateAccountApplet", new EventDelegate(this.AccountBulkUpdatePopupClosed), lstAccounts);
                    }
                    else
                    {
                        // The limit is formatted into the localized message so the user sees the
                        // allowed count.
                        string sMaximumRec = LoadLocalString("MaximumUpdateRecords", maximumNumOfItems.ToString());
                        OpenMessageBox(sMaximumRec, CmdShowMessageBox.MessageBoxType.Ok);
                    }
                }
            }
            else
            {
                string sSelectServices = LoadLocalString("SelectAccounts");
                OpenMessageBox(sSelectServices, CmdShowMessageBox.MessageBoxType.Ok);
            }
            return res;
        }

        public Result AccountBulkUpdatePopupClosed(params object[] val)
        {
            Result result = Result.Success;
            // A count message is shown only when the popup returns a boxed int as its first
            // argument.
            if (val != null && val.Length > 0 && val[0] is int)
            {
                int numBillsUpdated = Converter.CastToInt(val[0]);
                string message = LoadLocalString("NumAccountsUpdated", numBillsUpdated.ToString());
                result += OpenMessageBox(message, CmdShowMessageBox.MessageBoxType.Ok);
            }
            // The search always re-runs, with or without a count, so the grid reflects the updated
            // accounts.
            result += PerformSearch();
            return result;
        }

        public Result CreateServiceRequests()
        {
            Result res = Result.Success;

            // Same flow as UpdateSelectedAccounts, except it uses the ServiceRequests limit and
            // the service request popup.
            GridState grid = GetControlValContaining<GridState>("grdSearch");

            if (grid == null)
            {
                throw new InvalidOperationException("Grid does not exist for create service request operation");
            }

            if (grid.SelectedRows.Count > 0)
            {
                List<int> lstAccounts = new List<int>();

                foreach (GridState.GridRow row in grid.SelectedRows)
                {
                    if (res.HasFailed)
                    {
                        break;
                    }

                    if (grid.PrimaryColumn != null)
                    {
                        foreach (GridState.GridCell cell in row.Cells)
                        {
                            if (String.Compare(cell.Column.Bind, "Account.AccountKey", true) == 0)
                            {
                                lstAccounts.Add(Int32.Parse(cell.Value.ToString()));
                                break;
                            }
                        }
                    }
                }

                if (res.IsSuccess)
                {
                    BillingConfig billingConfig = (BillingConfig)ServerApplication.ConfigContext.GetConfig(m_PRODUCTFAMILYBilUtil);
                    int maximumNumOfItems = 0;
                    if (!object.ReferenceEquals(null, billingConfig.MaximumRecords))
                    {
                        maximumNumOfItems = billingConfig.MaximumRecords.ServiceRequests;
                    }

                    // A limit of 0 means no limit; otherwise the key count must not exceed the
                    // configured ServiceRequests value.
                    if ((maximumNumOfItems == 0) || (lstAccounts.Count <= maximumNumOfItems))
                    {
                        // The selected account keys go to the bulk service request popup, with
                        // BulkCreateServiceRequestPopupClosed as its callback.
                        res = CallChildApplet("Welririx.Billing.BulkCreateServiceRequestApplet", new EventDelegate(this.BulkCreateServiceRequestPopupClosed), lstAccounts);
                    }
                    else
                    {
                        string sMaximumRec = LoadLocalString("MaximumCreateRequestRecords", maximumNumOfItems.ToString());
                        OpenMessageBox(sMaximumRec, CmdShowMessageBox.MessageBoxType.Ok);
                    }
                }
            }
            else
            {
                string sSelectServices = LoadLocalString("SelectAccounts");
                OpenMessageBox(sSelectServices, CmdShowMessageBox.MessageBoxType.Ok);
            }
            return res;
        }

        public Result BulkCreateServiceRequestPopupClosed(params object[] val)
        {
            Result result = Result.Success;
            // The created count is reported only when the first argument is a boxed int; the
            // search re-runs either way.
            if (val != null && val.Length > 0 && val[0] is int)
            {
                int numServiceRequestsCreated = Converter.CastToInt(val[0]);
                string message = LoadLocalString("NumServiceRequestsCreated", numServiceRequestsCreated.ToString());
                result += OpenMessageBox(message, CmdShowMessageBox.MessageBoxType.Ok);
            }
            result += PerformSearch();
            return result;
        }

        /// <summary>
        /// Clear the all search criteria
        /// </summary>
        /// <returns></returns>
        public override Result ClearForm()
        {
            return base.ClearForm();
        }

        /// <summary>
        /// Hide Utility fields if not purchased
        /// </summary>
        /// <returns></returns>
        private Result SetUtilityFieldVisibility()
        {
            // Hides the service, water meter ID and cycle edit boxes and the payment arrangement
            // check box by their prefixed control names. Controls that are not found are skipped,
            // and the result is always success.
            Result ret = Result.Success;
            EditBox edit;

            // Hide the service edit box.
            edit = this.FindControl<EditBox>("SearchEdit_ebService");
            if (edit != null)
                edit.Visible = false;

            // Hide the water meter edit box.
            edit = this.FindControl<EditBox>("SearchEdit_ebWaterMeterID");
            if (edit != null)
                edit.Visible = false;

            edit = this.FindControl<EditBox>("SearchEdit_ebCycle");
            if (edit != null)
                edit.Visible = false;

            CheckBox checkCB = this.FindControl<CheckBox>("SearchCheck_cbPaymentArrangement");
            if (checkCB != null)
                ((System.Web.UI.Control)checkCB).Visible = false;

            return ret;
        }
        /// <summary>
        /// separate string to word for wildcard search 
        /// which having more than one contains opertor for account name.
        /// </summary>
        /// <param name="strSearchText"></param>
        /// <param name="arrayWords"></param>
        /// <returns></returns>
        private Result SeparateStringInWords(string strSearchText, ref ArrayList arrayWords)
        {
            // Splits the trimmed text on single spaces into arrayWords, trimming each piece; any
            // exception becomes a FAILEDOperation error result instead of being thrown.
            Result res = Result.Success;
            int tmpIndex = 0;
            int nextIndex = 0;
            try
            {
                strSearchText = strSearchText.Trim();
                if (strSearchText.Length > 0)
                {
                    // The loop ends once IndexOf finds no further space, after the last word has
                    // been added.
                    while (tmpIndex > -1 && tmpIndex < strSearchText.Length)
                    {
                        // For "ann lee": the space at index 3 adds "ann" and moves nextIndex to 4;
                        // the next search finds none, adds "lee", and tmpIndex -1 ends the loop.
                        tmpIndex = strSearchText.IndexOf(" ", nextIndex);
                        if (tmpIndex != -1)
                        {
                            arrayWords.Add(strSearchText.Substring(nextIndex, tmpIndex - nextIndex).Trim());
                            nextIndex = (tmpIndex + 1);
                        }
                        else
                        {
                            arrayWords.Add(strSearchText.Substring(nextIndex).Trim());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                res += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, Converter.CastToString(e.Message) + " in SeparateStringInWords()", e);
            }
            return res;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Fill the drop down box by the status options saved in the config file.
        /// </summary>
        /// <returns></returns>
        private Result FillDropDownBoxes()
        {
            Result result = Result.Success;

            // Without the status drop-down on the page, nothing is filled and success is returned.
            DropDownBox ddAccStatus = this.FindControl<DropDownBox>("SearchCombo_ddAccountStatus");
            if (ddAccStatus != null)
            {
                try
                {
                    BillingConfig billingConfig = (BillingConfig)ServerApplication.ConfigContext.GetConfig(m_PRODUCTFAMILYBilUtil);
                    // The AccountStatus type list in billing configuration supplies the drop-down
                    // entries.
                    TypesConfigElement accountTypes = billingConfig.Config.Items.GetTypesElement("AccountStatus");

                    //fill the Account status
                    foreach (TypeConfigElement status in accountTypes.Types)
                    {
                        // Entries with a null value are left out of the list.
                        if (status.Value != null)
                        {
                            ddAccStatus.Items.Add(new DropDownItem(status.ID, status.Value, ""));
                        }
                    }

                    //obtain the current selected option from persistence
                    String selection = "";
                    {
                        // The saved status from OnSelectAccountStatus is read back; with none
                        // saved, the drop-down defaults to All.
                        Object prefValue = CurrentUser.Preferences.Get("Welririx8", m_PRODUCTFAMILYBilUtil, "LookupAccountStatus");
                        if (prefValue == null)
                        {
                            selection = m_AcctStatus_All; //default to all when no preference is saved
                        }
                        else
                        {
                            selection = (String)prefValue;
                        }

                        ddAccStatus.SelectedValue = selection;
                        // The selection is written back so a preference always exists after the
                        // first load.
                        CurrentUser.Preferences.Set(selection, "Welririx8", m_PRODUCTFAMILYBilUtil, "LookupAccountStatus");
                    }
                }
                catch (Exception e)
                {
                    // Any failure while reading config or preferences is recorded as an error
                    // result rather than thrown, so InitialLoad sees it.
                    result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Filling Account Status" + Converter.CastToString(e.Message), e);
                }
            }
            return result;
        }
        #endregion
    }
}
