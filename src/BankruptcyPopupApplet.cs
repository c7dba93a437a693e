/*
 * Drives a two-page modal for recording a bankruptcy against an account. InitView loads and
 * reconciles the account, copies its key onto the bankruptcy component, marks page one current and
 * opens the modal. OnClickNext moves to the summary page once a valid date is set, and on that
 * page InitialLoad loads the account's unpaid bills. PopulateBillsGrid lists the qualifying bills
 * and decides, through state flags, whether OnClickSave may create the bankruptcy; a Yes/No
 * warning can relax that decision. Components are shared through CompList, registered in
 * SetDefaultValues, and flags are shared between handlers through state values.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// This applet encapsulates all the business logic required to manage the Bill and related
	/// components and the pages that use it.
	/// </summary>
	public class BankruptcyPopupApplet : ChildVisualApplet
	{
		#region Member Variables

		private const string m_sProductFamily																= "Billing";

		/// <summary>
        /// Account moniker/lookup name.
		/// </summary>
		private const string m_AccountMoniker																= "Welririx.Billing.Account";
        /// <summary>
        /// Type names passed to NewComponent in SetDefaultValues; the short names below are the
        /// CompList keys under which those components are registered and fetched.
        /// </summary>
        private const string m_BankruptcyMoniker															= "Welririx.Billing.Bankruptcy";
        private const string m_BillCollectionMoniker														= "Welririx.Billing.BillCollection";

        private const string m_Account																		= "Account";
        private const string m_Bankruptcy                                                                   = "Bankruptcy";
        private const string m_BillCollection                                                               = "BillCollection";
        /// <summary>
        /// State key for which page is showing, holding one of the two page markers below;
        /// InitialLoad branches on it.
        /// </summary>
        private const string m_CurrentPage                                                                  = "CurrentPage";
        private const string m_BankruptcyPage_One                                                           = "BankruptcyPageOne";
        private const string m_BankruptcyPage_Two                                                           = "BankruptcyPageTwo";

        public const string m_AccountKey                                                                    = "AccountKey";
        /// <summary>
        /// State key for the flag OnClickSave checks; SetDefaultValues sets it true, and
        /// PopulateBillsGrid and OnCloseWarningMessage change it.
        /// </summary>
        public const string m_AllowBankruptcy                                                               = "AllowBankruptcy";
        /// <summary>
        /// HasWarnedBills becomes true when a listed bill has warning pending states and triggers
        /// the Yes/No prompt; HasErrorBills records error pending states so that a Yes answer
        /// cannot re-enable saving.
        /// </summary>
        private const string m_HasWarnedBills                                                               = "HasWarnedBills";
        private const string m_HasErrorBills                                                                = "HasErrorBills";
        #endregion Friend variables

		#region Properties

		/// <summary>
		/// This property returns the fully qualified name of the popup page that will be loaded
		/// in an iframe on the view page.
		/// </summary>
		protected override string PageUrl
		{
			get
			{
				return PagePath + "/BankruptcyPopup.aspx";
			}
		}
        /// <summary>
		/// This property returns the fully qualified name of the popup page that will be loaded
		/// in an iframe on the view page.
		/// </summary>
		protected string PageUrl2
		{
			// Second page of the flow; OnClickNext switches the modal view to it and
			// OnClickPrevious switches back to PageUrl.
			get
			{
				return PagePath + "/BankruptcySummary.aspx";
			}
		}
		#endregion
		
		#region Constructor and Initializers
		/// <summary>
		/// The constructor for the class.
		/// </summary>
		public BankruptcyPopupApplet()
		{}
		#endregion Constructors

        #region State Management

        /// <summary>
        /// Cleans up any state settings in this applet when the Cancel button is pressed.
        /// Calls base.CleanUpStateSettings() to clean up state settings in the base class.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            // Clears the page marker and two of the flags; SetDefaultValues is where they get
            // their starting values.
            base.CleanUpStateSettings();
            ClearStateValue(m_CurrentPage);
            ClearStateValue(m_AllowBankruptcy);
            ClearStateValue(m_HasWarnedBills);
        }
        #endregion

		#region Applet Interface methods
		/// <summary>
		/// This method starts up the view.  The concrete type of the Component is irrelevant
		/// to the applet as the applet handles the component as its abstract type.
		/// </summary>
		/// <param name="iAccountKey"></param>
		public Result InitView(int iAccountKey)
		{
			Result result = Result.Success;
			
			// The account component must already be in CompList from SetDefaultValues, because the
			// next line uses it without a null check.
			IAccount tmpAccount = CompList.GetByID(m_Account) as IAccount;

            tmpAccount.AccountKey = iAccountKey;
			result += tmpAccount.LoadByKey();
            // Reconciliation runs only when the account load succeeded and found a row.
            if (result.IsSuccess && !result.IsNoDataFound)
            {
                IBankruptcy tmpBankruptcy = CompList.GetByID(m_Bankruptcy) as IBankruptcy;

                // Copies the key onto the bankruptcy's account; page two later loads unpaid bills
                // by this key.
                tmpBankruptcy.Account.AccountKey = tmpAccount.AccountKey;
                // Reconciles as of now; if the account afterwards has no credits, it is reloaded
                // and its credit flag turned off.
                result += tmpAccount.ReconcileAccount(System.DateTime.Now);
                if (result.IsSuccess && !tmpAccount.HasCredits)
                {
                    result += tmpAccount.Load();
                    result += tmpAccount.TurnCreditFlagOff();
                }
            }
            // Page one is marked current before the success check, so it is set even when loading
            // failed.
            SaveStateValue(m_CurrentPage, m_BankruptcyPage_One);
            if (result.IsSuccess)
            {
                // Opens the first page as an 820 by 636 modal titled Record Bankruptcy.
                result += OpenModalWindow(PageUrl,820,636,"Record Bankruptcy");
            }
            else
            {
                result += new Result(this,
                                     (long) ResultCodesApplet.FAILEDOperation,
                                     ResultSeverity.Error,
                                     "Object failed to load in InitView.");
            }

            return result;
		}

		/// <summary>
		/// Initializes all the properties on the applet to default values.
		/// </summary>
		/// <returns></returns>
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;

			result += base.SetDefaultValues();
            // These values are stored before the base result is checked, so they are set even if
            // base.SetDefaultValues fails; saving starts allowed and with no warnings recorded.
            SaveStateValue(m_CurrentPage, m_BankruptcyPage_One);
            SaveStateValue(m_AllowBankruptcy, true);
            SaveStateValue(m_HasWarnedBills, false);
            
			if (result.IsSuccess)
			{
                // Each component is registered under its short name, which every handler here
                // passes to CompList.GetByID.
                CompList.Add(NewComponent(m_AccountMoniker,CurrentUser),m_Account);
                CompList.Add(NewComponent(m_BillCollectionMoniker, CurrentUser), m_BillCollection);
                CompList.Add(NewComponent(m_BankruptcyMoniker,CurrentUser),m_Bankruptcy);
            }

			
			return result;
		}

		/// <summary>
		/// Prepares the applet by creating the proper domain objects and sets its initial state
		/// </summary>
		/// <returns></returns>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			
			result += base.InitialLoad();
			// Page one needs nothing beyond the base load, page two refreshes credits and bills,
			// and any other value, including null, adds no work.
			string sCurrentPage = Converter.CastToString(GetStateValue(m_CurrentPage));

            if (sCurrentPage != null && (sCurrentPage == m_BankruptcyPage_One))
            {
                
            }
            else if (sCurrentPage != null && (sCurrentPage == m_BankruptcyPage_Two))
            {
                IAccount tmpAccount = CompList.GetByID(m_Account) as IAccount;

                // Reconciliation repeats only for an account still flagged with credits; if none
                // remain, the reload's result replaces the accumulated result before the flag is
                // turned off.
                if (tmpAccount != null && tmpAccount.HasCredits)
                {
                    result += tmpAccount.ReconcileAccount(System.DateTime.Now);
                    if (result.IsSuccess && !tmpAccount.HasCredits)
                    {
                        result = tmpAccount.Load();
                        result += tmpAccount.TurnCreditFlagOff();
                    }
                }
                
                
                IBankruptcy tmpBankruptcy = CompList.GetByID(m_Bankruptcy) as IBankruptcy;
                
                if (result.IsSuccess)
                {
                    if (result.IsSuccess)
                    {
                        IBillCollection tmpCollection = CompList.GetByID(m_BillCollection) as IBillCollection;

                        // Bills are loaded by the account key that InitView copied onto the
                        // bankruptcy.
                        result += tmpCollection.LoadAllUnPaidBillByAccountKey(tmpBankruptcy.Account.AccountKey);
                        
                    }
                    // Refreshes the status and amount labels from the bankruptcy's date and
                    // initial amount.
                    result += SetBankruptcyBullet();
                }
            }
			return result;
		}


        /// <summary>
        /// This action occurs when the save bankruptcy button is pressed.
        /// </summary>
        /// <returns></returns>
        public Result OnClickSave()
        {

            Result result = Result.Success;
            IBankruptcy tmpBankruptcy = CompList.GetByID(m_Bankruptcy) as IBankruptcy;
            // The unboxing cast needs a bool in state, which SetDefaultValues stores.
            bool bAllowBankruptcy = (bool)GetStateValue(m_AllowBankruptcy);

            if (bAllowBankruptcy)
            {
                if (tmpBankruptcy != null)
                {
                    // Creation is skipped if the bankruptcy component is not in CompList.
                    result += tmpBankruptcy.CreateBankruptcyAccount();
                }


                if (result.IsSuccess)
                {
                    // After a successful create, the modal view closes with the Refresh argument.
                    result += CloseModalView(true, "Refresh");
                }
            }
            else
            {
                string sErrorMessage = NullDefault.StringDefault;
                // When saving is blocked, the localized ResolveDisallowedFirst text is shown in an
                // OK box and nothing is created.
                result += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sErrorMessage, this, "ResolveDisallowedFirst");
                result += OpenMessageBox(sErrorMessage, CmdShowMessageBox.MessageBoxType.Ok);
            }

            return result;
        }

        /// <summary>
        /// This action occurs when the reload bill button is pressed.
        /// </summary>
        /// <returns></returns>
        public Result OnClickReload()
        {

            Result result = Result.Success;
            // The grid is rebuilt first so the warning flag reflects the current bills before the
            // prompt is decided.
            result += PopulateBillsGrid();
            if (result.IsSuccess)
            {
                result += WarnPendingStateBeforeBankruptcy();
            }
            return result;
        }

        public Result OnClickNext()
        {
            Result result = Result.Success;
            // Nothing happens unless the page's controls pass validation.
            if (ValidatePageControls())
            {
                IBankruptcy tmpBankruptcy = CompList.GetByID(m_Bankruptcy) as IBankruptcy;
                // The date must be set and no later than the current moment, time of day included;
                // a date one minute ahead of now fails and shows the message box.
                if (tmpBankruptcy.BankruptcyDateTime <= System.DateTime.Now && tmpBankruptcy.BankruptcyDateTime != NullDefault.DateTimeDefault)
                {
                    // Marks the bankruptcy Pending and moves to page two, where InitialLoad loads
                    // the bills.
                    tmpBankruptcy.BankruptcyStatus = BankruptcyStatus.Pending;
                    SaveStateValue(m_CurrentPage, m_BankruptcyPage_Two);
                    result += SetViewPage(PageUrl2);
                }
                else
                {
                    result += OpenMessageBox("Invalid Bankruptcy Date.", CmdShowMessageBox.MessageBoxType.Ok);
                }
            }
            return result;
        }

        public Result OnClickPrevious()
        {
            Result result = Result.Success;
            SaveStateValue(m_CurrentPage, m_BankruptcyPage_One);
            result += SetViewPage(PageUrl);
            return result;
        }

        public Result Rule_swpBillDetail(params object[] keys)
        {
            Result result = Result.Success;
            // keys[0] names the tab to fill with the bill detail control; the grid is then built
            // and the warning prompt shown if needed, the same sequence as OnClickReload.
            result = FillTab(VContext.SourceID,(string) keys[0],PagePath + "/BankruptcyDetailPage.ascx");
            if (result.IsSuccess)
            {
                result += PopulateBillsGrid();
            }
            if (result.IsSuccess)
            {
                result += WarnPendingStateBeforeBankruptcy();
            }
            return result;
        }

        public Result Rule_swpComments(params object[] keys)
        {
            Result result = Result.Success;
            // Fills the named tab with the comment control only, with no grid or warning work.
            result = FillTab(VContext.SourceID,(string) keys[0],PagePath + "/BankruptcyCommentPage.ascx");
            
            return result;
        }

        public Result OnSelectCommentTab()
        {
            Result result = Result.Success;
            return result;
        }

        public Result OnSelectBillDetailTab()
        {
            Result result = Result.Success;
            // Rebuilds the grid on tab selection, but unlike OnClickReload shows no warning
            // prompt.
            result += PopulateBillsGrid();
            return result;
        }



        /// <summary>
        /// Lists whichever bills the collection holds (InitialLoad on page two loads them), records
        /// whether saving is allowed, and sets the bankruptcy's initial amount.
        /// </summary>
        public Result PopulateBillsGrid()
        {
            Result result = Result.Success;
            // Saving starts allowed and is turned off by any bill with errors or warnings, or by a
            // zero total.
            bool bAllowBankruptcy = true;
            bool bHasErrorBills = false;
            IBillCollection tmpCollection = CompList.GetByID(m_BillCollection) as IBillCollection;
            DataTable tmpDataTable = new DataTable();

            
            // Rows.Add below passes its eleven values in exactly this column order.
            tmpDataTable.Columns.Add(new DataColumn("gcBillKey", typeof(int)));
            tmpDataTable.Columns.Add(new DataColumn("gcBillType", typeof(string)));
            tmpDataTable.Columns.Add(new DataColumn("gcBillNumber", typeof(string)));
            tmpDataTable.Columns.Add(new DataColumn("gcCollections", typeof(string)));
            tmpDataTable.Columns.Add(new DataColumn("gcLien", typeof(string)));
            tmpDataTable.Columns.Add(new DataColumn("gcBillDate", typeof(string)));
            tmpDataTable.Columns.Add(new DataColumn("gcDueDate", typeof(string)));
            tmpDataTable.Columns.Add(new DataColumn("gcPrincipal", typeof(decimal)));
            tmpDataTable.Columns.Add(new DataColumn("gcPenalty", typeof(decimal)));
            tmpDataTable.Columns.Add(new DataColumn("gcTotalUnpaid", typeof(decimal)));
            tmpDataTable.Columns.Add(new DataColumn("gcState", typeof(string)));

            Decimal dBillTotal = NullDefault.DecimalDefault;
            IBankruptcy tmpBankruptcy = (IBankruptcy)CompList.GetByID(m_Bankruptcy);
            
            foreach (IBill tmpBill in tmpCollection)
            {
                // Only unpaid bills dated on or before the bankruptcy date count; a bill dated the
                // day after is skipped and adds nothing to the total.
                if (tmpBill.BillDate <= tmpBankruptcy.BankruptcyDateTime && !tmpBill.IsPaid)
                {
                    string stateAction = LineItemPendingStateAction.ActionSetApplyPending.ToString();
                    int numOthers = NullDefault.IntDefault;
                    int numErrors = NullDefault.IntDefault;
                    int numWarnings = NullDefault.IntDefault;
                    // Fills the three counters for Requested pending states; errors take
                    // precedence, so a bill with both errors and warnings gets the error action
                    // and does not set HasWarnedBills.
                    result += tmpBill.CheckPendingStatesForBill(LineItemPendingStatus.Requested, ref numOthers, ref numErrors, ref numWarnings);
                    if (result.IsSuccess)
                    {

                        if (numErrors > 0)
                        {
                            stateAction = LineItemPendingStateAction.ActionSetNotApplyDoNotPay.ToString();
                            bAllowBankruptcy = false;
                            bHasErrorBills = true;
                        }
                        else if (numWarnings > 0)
                        {
                            stateAction = LineItemPendingStateAction.WarnActionSetNotApplyDoNotPay.ToString();
                            // Written straight to state, so once any bill warns the flag stays
                            // true until SetDefaultValues or CleanUpStateSettings resets it.
                            SaveStateValue(m_HasWarnedBills, true);
                            bAllowBankruptcy = false;
                        }
                        else
                        {
                            stateAction = LineItemPendingStateAction.ActionSetApplyPending.ToString();
                        }


                        // The total runs across bills, but the test below checks this bill's own
                        // unpaid amount, so only bills with a positive amount are listed.
                        decimal dBillUnpaid = Convert.ToDecimal(tmpBill.CurrentUnpaidAmount(false));
                        dBillTotal += dBillUnpaid;

                        if (dBillUnpaid > NullDefault.DecimalDefault)
                        {
                            // Principal and penalty each add the charge, its adjustments and its
                            // payments as stored, so principal 100 with a payment stored as -40
                            // and no adjustment shows 60; the unpaid column is rounded to two
                            // places.
                            tmpDataTable.Rows.Add(tmpBill.BillKey,
                                                         tmpBill.BillType.BillType,
                                                         tmpBill.BillNumber,
                                                         NullDefault.StringDefault,
                                                         NullDefault.StringDefault,
                                                         tmpBill.BillDate.ToShortDateString(),
                                                         tmpBill.DueDate.ToShortDateString(),
                                                         tmpBill.Principal + tmpBill.PRAdjustment + tmpBill.PRPayment,
                                                         tmpBill.Penalty + tmpBill.PEAdjustment + tmpBill.PEPayment,
                                                         Convert.ToDecimal(Math.Round(tmpBill.CurrentUnpaidAmount(false), 2)),
                                                         stateAction);
                        }
                    }
                }
            }

            if (result.IsSuccess)
            {
                // The flags are written only when every pending-state check succeeded; otherwise
                // the earlier state values remain.
                SaveStateValue(m_AllowBankruptcy, bAllowBankruptcy);
                SaveStateValue(m_HasErrorBills, bHasErrorBills);
                // A zero total forces saving off, for example when every qualifying bill has
                // nothing unpaid.
                if(dBillTotal == 0)
                {
                    SaveStateValue(m_AllowBankruptcy, false);
                }
                // If the grid control exists in this request, rows are added to it directly;
                // otherwise the grid's stored state is cleared and refilled with the new table.
                Grid grdBills = (FindControl(GetDecoratedName("grdBills")) as Grid);

                if (grdBills != null)
                {
                    result += grdBills.AddData(tmpDataTable);
                }
                else
                {
                    GridState gsTempControl = ControlValues[GetDecoratedName("grdBills")] as GridState;

                    result += gsTempControl.ClearData();

                    result += gsTempControl.AddData(tmpDataTable);
                }

                // The summed amount becomes the bankruptcy's initial amount, which
                // SetBankruptcyBullet displays and uses to enable or disable Save.
                tmpBankruptcy.BankruptcyInitialAmount = dBillTotal;
                result += SetBankruptcyBullet();

            }

            return result;
        }


        public Result SetBankruptcyBullet()
        {
            Result result = Result.Success;
            IBankruptcy tmpBankruptcy = CompList.GetByID(m_Bankruptcy) as IBankruptcy;
            string sValue = "Bankruptcy petitioned for " + tmpBankruptcy.BankruptcyDateTime.ToShortDateString();
            // A label present in this request gets its text directly; otherwise a command is
            // queued for the page to set the value by control ID.
            Label tmpLabel = (Label)FindControl("lblBankruptcyStatus");
            if (tmpLabel != null)
            {
                tmpLabel.Text = sValue;
            }
            else
            {
                result += Page.AddCommand(new CmdSetControlValue("lblBankruptcyStatus", sValue));
            }

            // The C format follows the current culture, so 1234.5 shows as $1,234.50 under en-US.
            sValue = "Initial bankruptcy amount " + tmpBankruptcy.BankruptcyInitialAmount.ToString("C");
            Label lblBankruptcyAmount = (Label)FindControl("lblBankruptcyAmount");
            if (lblBankruptcyAmount != null)
            {
                lblBankruptcyAmount.Text = sValue;
            }
            else
            {
                result += Page.AddCommand(new CmdSetControlValue("lblBankruptcyAmount", sValue));
            }

            // Save is disabled while the initial amount equals the NullDefault decimal, and
            // enabled for any other amount.
            if (tmpBankruptcy.BankruptcyInitialAmount == NullDefault.DecimalDefault)
            {
                result += Page.AddCommand(new CmdSetInternalButtonDisabled("btnSave", true));
            }
            else
            {
                result += Page.AddCommand(new CmdSetInternalButtonDisabled("btnSave", false));
            }

            return result;
        }

        /// <summary>
        /// This method is the event handler for the pending state warning message box.
        /// </summary>
        /// <param name="buttons"></param>
        /// <returns></returns>
        public Result OnCloseWarningMessage(params object[] buttons)
        {
            Result result = Result.Success;
            // Only Yes and No change the flag; a null first entry or any other button leaves it as
            // PopulateBillsGrid set it.
            if (buttons[0] != null)
            {
                if (Converter.CastToString(buttons[0]).Equals("Yes"))
                {
                    // Yes lets the user save despite the warnings by overriding the false set in
                    // PopulateBillsGrid, unless some bill has error pending states.
                    SaveStateValue(m_AllowBankruptcy, !Equals(GetStateValue(m_HasErrorBills), true));
                }
                else if (Converter.CastToString(buttons[0]).Equals("No"))
                {
                    // No keeps saving blocked.
                    SaveStateValue(m_AllowBankruptcy,false);
                }
            }
            return result;
        }

        /// <summary>
        /// Shows a Yes/No warning when bills with warning pending states were found.
        /// </summary>
        /// <returns></returns>
        private Result WarnPendingStateBeforeBankruptcy()
        {
            Result result = Result.Success;
            string sMessage = NullDefault.StringDefault;
            string sMessageTitle = NullDefault.StringDefault;
            // Unboxing requires HasWarnedBills to hold a bool, which SetDefaultValues stores.
            bool bWarnBills = (bool)GetStateValue(m_HasWarnedBills);

            if (bWarnBills)
            {
                result += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sMessageTitle, this, "WarningTitle");
                result += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sMessage, this, "WarningForBankruptcy");
                // Shows a Yes/No box with the localized title and text; OnCloseWarningMessage
                // receives the chosen button when the box closes.
                result += OpenMessageBox(sMessage,
                                         Welririx.UI.Web.Events.CmdShowMessageBox.MessageBoxType.YesNo,
                                         sMessageTitle,
                                         string.Empty,
                                         new EventDelegate(OnCloseWarningMessage),
                                         CmdShowMessageBox.MessageBoxButton.CancelButton);
            }
            return result;
        }

        #endregion Life Cycle Methods

		#region ResultCodes
		/// <summary>
		/// This struct contains the published result codes that can be
		/// returned from the methods in this class.
		/// </summary>
		public struct ResultCodesApplet
		{
			/// <summary>
			/// Codes carried in Results this applet builds; InitView uses FAILEDOperation when
			/// loading fails.
			/// </summary>
			public const long		NULLComponentInCompList				= 0;
			public const long		FAILEDOperation						= 1;
		}
		#endregion ResultCodes
	}
}
