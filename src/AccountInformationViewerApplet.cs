/*
 * Sets up a billing account viewer applet. It holds the string keys for page state and the
 * component registry, the numeric permission identifiers, and the tab and layout settings. Small
 * properties read and write individual page-state values and fall back to defaults when nothing is
 * stored. Each CDR count property reads two cached application DataSets from state and returns an
 * open/closed pair of row counts for one table. SetDefaultValues runs at setup: it registers the
 * applet's components, seeds the state flags to their starting values, loads the custom tab setup,
 * and then loads the user's page preference and layouts.
 */
namespace Welririx.Billing
{
	#region Using statements

	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.OleDb;
	using System.Data.SqlClient;

	using System.Linq;

	using Welririx.Core;
	using Welririx.Core.Business;
	using Billing;
	using Welririx.UI.Web;

	#endregion


	#region Nested Type: AccountInformationViewerApplet
	public partial class AccountInformationViewerApplet : Welririx.UI.Web.InfoViewerApplet {

		#region Constants

		// Constant values are used to replace those magic strings
		// to avoid any unexpected mistakes caused by case sentence or space.

		private const string m_SURETYBONDS = "SuretyBondCollection";
		/// <summary>
		/// Each moniker here is passed to NewComponent to create a component, and the matching ID
		/// is the key that component is stored under in CompList. SetDefaultValues creates the
		/// surety bond collection from m_SURETYBONDCOLLECTIONMoniker and registers it under
		/// m_SURETYBONDS. Changing either string changes which object a later GetByID lookup
		/// returns.
		/// </summary>
		private const string m_MANAGESURETYBONDAPPLETMoniker = "Welririx.Billing.ManageSuretyBondApplet";
		private const string m_SURETYBONDCOLLECTIONMoniker = "Welririx.Billing.SuretyBondCollection";
		private const string m_SURETYBONDGrid = "gdSuretyBonds";
		private const string m_SURETYBONDMoniker = "Welririx.Billing.SuretyBond";
		private const string m_DELETESURETYBONDRECORD = "DELETESuretyBondRECORD";
		/// <summary>
		/// SetDefaultValues uses this ID to register the component created from the
		/// "Welririx.Billing.AccountServiceCollection" moniker.
		/// </summary>
		private const string m_COMPID_ServiceCollection = "AccountServiceCollection"; 

		private const string m_Moniker_OneoffCharge = "Welririx.Billing.OneoffCharge";
		private const string m_LINEITEMMoniker = "Welririx.Billing.LineItem";
		private const string m_ACCOUNTTRANSACTIONMoniker = "Welririx.Billing.AccountTransaction";
		private const string BudgetBillingHistoryAppletMoniker = "Welririx.Billing.BudgetBillingHistoryApplet";

		// Applet Moniker ------------------------------------------------
		private const string m_AppletMoniker_AddOneoffCharge = "Welririx.Billing.AddOneoffChargeApplet";
		private const string m_AppletMoniker_BudgetBillingSignup = "Welririx.Billing.BudgetBillingSignupApplet";
		private const string m_AppletMoniker_BudgetBillingPlanInfoViewer = "Welririx.Billing.BudgetBillingPlanInfoViewerApplet";
		private const string m_BILLINFOVIEWERAppletMoniker = "Welririx.Billing.BillInfoViewerApplet";
		private const string m_PenaltyRunOneOffAppletMoniker = "Welririx.Billing.PenaltyRunOneOffApplet";
		private const string m_PenaltyRunWaivePenaltyAppletMoniker = "Welririx.Billing.PenaltyRunWaivePenaltyApplet";
		private const string m_ACCOUNTCONTACTSMoniker = "Welririx.Billing.AccountContactCollection";

		private const string m_RESPONSIBLEPARTYSMoniker = "Welririx.Billing.ResponsiblePartyCollection";
		private const string m_SENDBILLTOSMoniker = "Welririx.Billing.SendBillToCollection";
		private const string m_SENDCOPIESTOSMoniker = "Welririx.Billing.SendCopiesToCollection";
		private const string m_SENDNTOICESTOSMoniker = "Welririx.Billing.SendNoticesToCollection";
		private const string m_BILLVIEW_Moniker = "Welririx.Billing.BillView";

		private const string m_BILLVIEW_BillOutputViewer_Page = "BillOutputViewer.aspx";
		private const string m_BILLVIEW_BillOutputViewer_Applet = "Welririx.Billing.BillOutputViewerApplet";
		private const string m_ASSIGNVIEW_Page = "/AccountInformationViewerAssign.aspx";

		private const string SVUnlinkTransferredAccount = "UnlinkTransferredAccount";

		/// <summary>
		/// These three loaded flags are saved as false in SetDefaultValues, so each one holds a
		/// boolean from the first request onward.
		/// </summary>
		private const string SVCurrentBillLoaded = "Current Bill Loaded";
		private const string SVPriorBillLoaded = "Prior Bill Loaded";
		private const string SVLastPaymentLoaded = "Last Payment Loaded";
		private const string SVClosedAccount = "Closed Account";

		/// <summary>
		/// SetDefaultValues also seeds these grid-expansion and account-kind flags, and the
		/// route-searched flag, to false.
		/// </summary>
		private const string m_DepositCharge_Expansion = "Deposit Charge show grid";
		private const string m_OneOffCharge_Expansion = "One-Off Charge show grid";
		private const string m_RouteSearched = "Route searched";
		private const string m_CDRAccount = "CDR Account";
		private const string m_UtilityAccount = "Utility Account";
		//dataset for Open CDRApplications
		private const string m_OpenCDRAppl_ds = "Open CDR Application dataset";
		/// <summary>
		/// This key and m_OpenCDRAppl_ds each name a DataSet kept in page state. Every CDR count
		/// property reads one named table from both of them and counts zero for a key whose state
		/// value is null.
		/// </summary>
		private const string m_ClosedCDRAppl_ds = "Closed CDR Applications dataset";

		private const string m_PendCDRActivities_ds = "Pending CDR Activities dataset";

		/// <summary>
		/// m_STATE_CurrentIdx backs CurrentIndex. SetDefaultValues seeds m_CurrUtilInfoTabIndex to
		/// 0.
		/// </summary>
		private const string m_STATE_CurrentIdx = "CurrentAccountIdx";
		private const string m_STATE_NoSearch = "NoSearch";
		private const string m_CurrUtilInfoTabIndex = "CurrUtilInfoTabIndex";

		/// <summary>
		/// m_STATE_GBInformationID backs GBInformationID, which returns "GBInformation" until
		/// something is saved under this key.
		/// </summary>
		private const string m_STATE_GBInformationID = "GBInformationID";
		private const string m_STATE_GBBlankID = "GBBlankID";

		private const string m_ProfileAccount_Changed = "ProfileAccountChanged";
		private const string m_ProfileContacts_changed = "ProfileContactsChanged";
		private const string m_ProfileAccountValues_Changed = "ProfileAccountValuesChanged";
		private const string m_ProfileAttachments_Changed = "ProfileAttachmentsChanged";

		private const string m_STATE_ADDRESS = "ADDRESS";

		private const string m_ProfileAccount_Obj = "ProfileAccountOBJ";
		private const string m_ProfileContacts_Obj = "ProfileContactsOBJ";
		private const string m_ProfileAccountValues_Obj = "ProfileAccountValuesOBJ";
		private const string m_ProfileAttachments_Obj = "ProfileAccountAttachmentsOBJ";

		private const string m_EnableProfileAccountField = "EnableProfileAccountField";

		private const string m_EnableProfileAccountValues = "EnableProfileAccountValues";
		private const string m_bEmptyBox = "ProfileAccountValueEmptyBox";

		private const string CDRBillingLicense = "CDR Billing";
		private const string UtilityBillingLicense = "Utility Billing";
		private const string m_WorkManangement_Lic = "Work Management";

		// Constants For Permission-setting
		private const int accid_TransferredAccount_Link = 36325;
		private const int accid_TransferredAccount_Unlink = 36326;

		// Alert
		private const int accid_Alert_Add = 29276;
		private const int accid_Alert_View = 29275;
		private const int accid_Alert_Update = 29277;
		private const int accid_Alert_Delete = 29278;
		// AccountContact
		private const int accid_AccountContact_View = 34779;
		// Log
		private const int accid_Log_Add = 29272;
		private const int accid_Log_Update = 29273;
		private const int accid_Log_Delete = 29274;
		private const int accid_Log_View = 29271;
		// Profile
		private const int accid_ManageAccount = 36321;
		private int accid_ManageAccount_Update;

		// Bankruptcy
		private const int accid_Bankruptcy_Record = 34945;
		private const int accid_Bankruptcy_View = 34940;

		//Tax Exemption
		private const int accid_TaxExemption_SetRemove = 35644;

		// DirectDebit
		private const int accid_DirectDebit_Signup = 29280;
		private const int accid_DirectDebit_Update = 35594;
		private const int accid_DirectDebit_View = 35593;

		// TradeWaste
		private const int accid_TradeWaste_View = 9938;
		private const int accid_TradeWaste_Add = 9939;

		// Account Service
		private const int accid_Service_Add = 10048;
		private const int accid_Service_View = 10047;

		// Adjustment and Deposit Adjustment
		private const int accid_Adjustment_Add = 8483;
		private const int accid_DepositAdjustment_Add = 8495;
		private const int accid_AdjustmentPackage_Add = 47285;

		// Deposit Charge
		private const int accid_DepositCharge_Add = 12254;
		private const int accid_DepositCharge_View = 12253;

		// One-off Charge
		private const int accid_OneoffCharge_Add = 9959;
		private const int accid_OneoffCharge_View = 9958;

		// Money and Credit
		private const int accid_ApplyDeposits = 35650;
		private const int accid_ReallocateCredits = 35651;
		private const int accid_Reconcile = 8484;
		private const int accid_Refund = 8485;
		private const int accid_TransferBalance = 40309;
		private const int accid_TransferCredits = 35657;
		private const int accid_ViewAllBalances = 35649;
		private const int accid_ViewAllDepositTransactions = 35647;
		private const int accid_ViewAllTransactions = 35646;

		// Bill
		private const int accid_CancelRebill = 35575;
		private const int accid_BillMessage_Add = 34759;
		private const int accid_InterimBill_Generate = 9743;
		private const int accid_SuspendFromBilling_Suspend = 29283;
		private const int accid_SuspendFromBilling_unsuspend = 29284;
		private const int accid_ViewAllBills = 8468;

		// Penalty
		private const int accid_PenaltyAssessment_Create = 12262;
		private const int accid_ProjectPenalty = 35652;
		private const int accid_CollectionsExempt_SetRemove = 35653;
		private const int accid_DelinquencyExempt_SetRemove = 35654;
		private const int accid_LienExempt_SetRemove = 35655;
		private const int accid_PenaltyExempt_SetRemove = 35656;

		// Payment
		private const int accid_CreatePaymtArrangmt = 34338;
		private const int accid_Payment_Receive = 8480;
		private const int accid_ViewAllPayments = 8511;

		// Service Request
		private const int accid_ServiceRequest_Add = 1143;

		/// Delinquency Run
		private const int accid_DelinquencyRun_Create = 17635;

		///Delinquency Action Handlers
		private const int accid_ViewPaymtArrangmt = 34339;
		private const int accid_CollectionsRun = 35396;


		// Credit Rating
		private const int accid_CreditRating_View = 35597;
		// Credit History
		private const int accid_CreditHistory_View = 35596;

		// Delinquency Status
		private const int accid_Delinquency_Decrement = 36206;
		private const int accid_Delinquency_Increment = 36207;
		private const int accid_Delinquency_Hold = 36208;
		private const int accid_Delinquency_Release = 36209;
		private const int accid_Delinquency_GrantExt = 36210;
		private const int accid_Delinquency_Resolve = 36211;
		private const int accid_Delinquency_Transfer = 36212;


		// Collections Status
		private const int accid_Collections_Decrement = 36214;
		private const int accid_Collections_Increment = 36215;
		private const int accid_Collections_Hold = 36216;
		private const int accid_Collections_Release = 36217;
		private const int accid_Collections_GrantExt = 36218;
		private const int accid_Collections_Resolve = 36219;
		private const int accid_Collections_Transfer = 36220;

		// Lien Status     
		private const int accid_Lien_Decrement = 36222;
		private const int accid_Lien_Increment = 36223;
		private const int accid_Lien_Hold = 36224;
		private const int accid_Lien_Release = 36225;
		private const int accid_Lien_GrantExt = 36226;
		private const int accid_Lien_Resolve = 36227;

		// MoveIn Move Out
		private const int accid_MoveIn_Initiate = 31679;
		private const int accid_MoveIn_Cancel = 31678;
		private const int accid_MoveOut_Initiate = 31686;
		private const int accid_MoveOut_Cancel = 31685;
		private const int m_ACCID_ToggleAcceptChecks = 36329;
		private const int m_ACCID_ToggleAllowCheckOverrides = 36330;

		private const int accid_AssignAccount = 40238;

		// Budget Billing Plan
		private const int AccidSetBudgetBillingEligibility = 42709;
		private const int AccidBudgetBillingSignup = 42706;

		// AlertImage
		private const string AlertIcon = "message_dialog_icons_error.png";

		private const string m_INT_BillableUsage = "BillableUsage";
		private const string m_UNIT_Month = "Month";
		private const string m_UNIT_Quarter = "Quarter";
		private const string m_UNIT_Trimester = "Trimester";
		private const string m_INT_Consumption = "13 Months Consumption";

		private const string m_Alerts = "Alerts";
		private const string m_Account = "Account";
		private const string m_Bills = "Bills";
		private const string m_Delinquency = "Delinquency";
		private const string m_PendActivity = "Pending Activity";
		private const string m_ResolvedActivity = "Resolved Activity";
		private const string m_Log = "Log";

		private const int m_TxtTemplate_Width = 410;
		private const int m_TxtLabel_Width = 100;
		// for the page without the account bill type configuration
		private const int m_TxtTemplate_FullWidth = 450;
		private const int m_SummaryTab_RightWidth = 430;

		private const string m_Owner = "OWNER";
		private const string m_Tenant = "TENANT";
		private const string m_Builder = "BUILDER";
		private const int m_BillCollectInfo = 3;
		private const string m_ServiceMeter_Multiple = "Multiple";

		/// <summary>
		/// Both values are HTML markup. The first starts with a line break followed by four
		/// non-breaking spaces; the second is seven non-breaking spaces with no break.
		/// </summary>
		private const string m_INSERTSpaces = "<BR>&nbsp;&nbsp;&nbsp;&nbsp;";
		private const string m_INSERTBillMessageSpaces = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";

		// tab index
		private const int m_SummaryTabIndex = 0;
		/// <summary>
		/// These are zero-based tab positions from Summary at 0 through Maintenance at 5.
		/// Delinquency is 3, so it comes before Custom at 4.
		/// </summary>
		private const int m_ProfileTabIndex = 1;
		private const int m_TransactionsTabIndex = 2;
		private const int m_DelinquencyTabIndex = 3;
		private const int m_CustomTabIndex = 4;
		private const int m_MaintenanceTabIndex = 5;

		// tab panel id
		private const string m_TabPanelId = "tpAccountInfo";

		// tab id
		private const string m_SummaryTabId = "tbSummary";
		private const string m_ProfileTabId = "tbProfile";
		private const string m_TransactionsTabId = "tbTransactions";
		private const string m_CustomTabId = "tbCustom";
		private const string m_DelinquencyTabId = "tbDelinquency";
		private const string m_MaintenanceTabId = "tbMaintenance";

		// tab title
		private const string m_SummaryTabTtl = "Summary";
		private const string m_ProfileTabTtl = "Profile";
		private const string m_TransactionsTabTtl = "Transactions";
		private const string m_DelinquencyTabTtl = "Delinquency";
		private const string m_MaintenanceTabTtl = "Maintenance";

		private const int m_AgingBlocksKey = 1000; //m_DefaultKey in AgingBlocksSetup;

		private const int m_NoTypeCount = 2;

		// Pending CDR Activity tab
		private const int m_Open = 0;
		/// <summary>
		/// These values match the slots of the arrays returned by the CDR count properties, where
		/// index 0 holds the open count and index 1 the closed count.
		/// </summary>
		private const int m_Closed = 1;

		// Alert
		private const int numberOfPendingItems = 20;

		#endregion

		#region Applet Setup

		/// <summary>
		/// The URL is built by plain concatenation onto base.PagePath. For example, a PagePath of
		/// "/Billing" yields "/Billing/AccountInformationViewerSearch.aspx".
		/// </summary>
		protected override string PageUrl
		{
			get
			{
				return base.PagePath + "/AccountInformationViewerSearch.aspx";
			}
		}

		/// <summary>
		/// Returns 0 when nothing is stored under the key. Otherwise the stored object is unboxed
		/// to int, so any non-int value saved under m_STATE_CurrentIdx would throw
		/// InvalidCastException. The setter stores the int it is given, which satisfies that cast.
		/// </summary>
		protected int CurrentIndex
		{
			get
			{
				if (this.GetStateValue(m_STATE_CurrentIdx) != null)
				{
					return (int)this.GetStateValue(m_STATE_CurrentIdx);
				}
				else
					return 0;
			}
			set
			{
				this.SaveStateValue(m_STATE_CurrentIdx, value);
			}
		}

		/// <summary>
		/// The state key is a literal string here rather than one of the constants. When nothing
		/// has been saved, the getter returns an empty string instead of null, so callers can
		/// compare it without a null check.
		/// </summary>
		private string CheckContinueMethod
		{
			get
			{
				if (this.GetStateValue("CheckContinueMethod") != null)
				{
					return (string)this.GetStateValue("CheckContinueMethod");
				}
				else
					return "";
			}
 
			set
			{
				this.SaveStateValue("CheckContinueMethod", value);
			}
		}

		/// <summary>
		/// Until a value is saved, the getter returns "GBInformation". After the setter runs, the
		/// saved string is returned, including null if null was assigned.
		/// </summary>
		protected string GBInformationID
		{
			get
			{
				if (this.GetStateValue(m_STATE_GBInformationID) != null)
				{
					return (string)this.GetStateValue(m_STATE_GBInformationID);
				}
				else
					return "GBInformation";
			}
			set
			{
				this.SaveStateValue(m_STATE_GBInformationID, value);
			}
		}

		private IFeatureSwitchesCollection _featureSwitches;
		/// <summary>
		/// The collection is created through ServerApplication.NewComponent on first access and
		/// kept in this field for later calls on the same applet instance. It is not saved in page
		/// state.
		/// </summary>
		private IFeatureSwitchesCollection FeatureSwitchesCollection
		{
			get
			{
				if (_featureSwitches == null) {
					_featureSwitches = Welririx.Core.ServerApplication.NewComponent<IFeatureSwitchesCollection>();
				}
				
				return _featureSwitches;
			}
		}
		#endregion

		#region Alert Replaced Fields

		/// <summary>
		/// Returns a two-element array: slot 0 is the row count of the "CDRBuilding" table in the
		/// open-application DataSet, and slot 1 is the same count in the closed-application
		/// DataSet. For example, an open DataSet with 3 CDRBuilding rows and no closed DataSet in
		/// state gives {3, 0}. A DataSet that is present must contain a table of this name, because
		/// DataTableCollection returns null for an unknown name and reading Rows would then throw.
		/// </summary>
		protected int[] CDRBldgApplCounts
		{
			get
			{
				int ind = 0;
				int[] returns = new int[2];

				//Data set was already loaded in PendingActivities Tab
				if (this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds) != null)
				{
					// Get the CDRApplication dataset from state
					DataSet pendDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds);
					returns[ind] = pendDS.Tables["CDRBuilding"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}

				// Moves from the open slot (0) to the closed slot (1) before the closed DataSet is
				// read.
				ind++;

				if (this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds) != null)
				{
					DataSet resolvedDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds);
					returns[ind] = resolvedDS.Tables["CDRBuilding"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}

				return returns;
			}
			// Assignments to this property are discarded; the getter recomputes the counts from
			// state every time it is read.
			set { }//Don't remove this, unless you know what you are doingf
		}

		/// <summary>
		/// Uses the same open/closed pattern for the "CDRPlanning" table. A cached DataSet lacking
		/// that table makes the getter throw.
		/// </summary>
		protected int[] CDRPlanApplCounts
		{
			get
			{
				int ind = 0;
				int[] returns = new int[2];

				//Data set was already loaded in PendingActivities Tab
				if (this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds) != null)
				{
					// Get the CDRApplication dataset from state
					DataSet pendDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds);
					returns[ind] = pendDS.Tables["CDRPlanning"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}

				ind++;

				if (this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds) != null)
				{
					DataSet resolvedDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds);
					returns[ind] = resolvedDS.Tables["CDRPlanning"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}

				return returns;
			}
			set { }//Don't remove this, unless you know what you are doingf
		}

		/// <summary>
		/// Uses the same open/closed pattern for the "CDRProject" table. For example, 2 open rows
		/// and 5 closed rows give {2, 5}.
		/// </summary>
		protected int[] CDRPojApplCounts
		{
			get
			{
				int ind = 0;
				int[] returns = new int[2];

				//Data set was already loaded in PendingActivities Tab
				if (this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds) != null)
				{
					// Get the CDRApplication dataset from state
					DataSet pendDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds);
					returns[ind] = pendDS.Tables["CDRProject"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}

				ind++;

				if (this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds) != null)
				{
					DataSet resolvedDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds);
					returns[ind] = resolvedDS.Tables["CDRProject"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}
				return returns;
			}
			set { }//Don't remove this, unless you know what you are doingf
		}

		/// <summary>
		/// Uses the same open/closed pattern for the "CDRCodeEnforcement" table, with 0 in any slot
		/// whose DataSet is not in state.
		/// </summary>
		protected int[] CDRCaseApplCounts
		{
			get
			{
				int ind = 0;
				int[] returns = new int[2];

				//Data set was already loaded in PendingActivities Tab
				if (this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds) != null)
				{
					// Get the CDRApplication dataset from state
					DataSet pendDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds);
					returns[ind] = pendDS.Tables["CDRCodeEnforcement"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}

				ind++;

				if (this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds) != null)
				{
					DataSet resolvedDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds);
					returns[ind] = resolvedDS.Tables["CDRCodeEnforcement"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}
				return returns;
			}
			set { }//Don't remove this, unless you know what you are doingf
		}

		/// <summary>
		/// Uses the same open/closed pattern for the "CDRBusinessLicense" table.
		/// </summary>
		protected int[] CDRBusLicApplCounts
		{
			get
			{
				int ind = 0;
				int[] returns = new int[2];

				//Data set was already loaded in PendingActivities Tab
				if (this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds) != null)
				{
					// Get the CDRApplication dataset from state
					DataSet pendDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds);
					returns[ind] = pendDS.Tables["CDRBusinessLicense"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}

				ind++;

				if (this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds) != null)
				{
					DataSet resolvedDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds);
					returns[ind] = resolvedDS.Tables["CDRBusinessLicense"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}
				return returns;
			}
			set { }//Don't remove this, unless you know what you are doingf
		}
		/// <summary>
		/// Uses the same open/closed pattern for the "CDRTradeLicense" table.
		/// </summary>
		protected int[] CDRTradeLicApplCounts
		{
			get
			{
				int ind = 0;
				int[] returns = new int[2];

				//Data set was already loaded in PendingActivities Tab
				if (this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds) != null)
				{
					// Get the CDRApplication dataset from state
					DataSet pendDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds);
					returns[ind] = pendDS.Tables["CDRTradeLicense"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}

				ind++;

				if (this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds) != null)
				{
					DataSet resolvedDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds);
					returns[ind] = resolvedDS.Tables["CDRTradeLicense"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}
				return returns;
			}
			set { }//Don't remove this, unless you know what you are doingf
		}

		/// <summary>
		/// Uses the same open/closed pattern for the "CDRUse" table. The setter is empty here too,
		/// so only the stored DataSets determine the result.
		/// </summary>
		protected int[] CDRUseApplCounts
		{
			get
			{
				int ind = 0;
				int[] returns = new int[2];

				//Data set was already loaded in PendingActivities Tab
				if (this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds) != null)
				{
					// Get the CDRApplication dataset from state
					DataSet pendDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_OpenCDRAppl_ds);
					returns[ind] = pendDS.Tables["CDRUse"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}

				ind++;

				if (this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds) != null)
				{
					DataSet resolvedDS = (DataSet)this.GetStateValue(AccountInformationViewerApplet.m_ClosedCDRAppl_ds);
					returns[ind] = resolvedDS.Tables["CDRUse"].Rows.Count;
				}
				else
				{
					returns[ind] = 0;
				}

				return returns;
			}
			set { }//Don't remove this, unless you know what you are doingf
		}
	#endregion

		#region AccountInformationViewerApplet

		public AccountInformationViewerApplet()
		{
			// set according to base class
			this.PageValidationMode = PageValidationMode.NotNecessary;
		}

		/// <summary>
		/// Builds the applet's component registry and starting state, then loads layout
		/// preferences. The returned Result combines several steps: a missing surety bond
		/// collection or a null layout component replaces the result with a critical one. The
		/// custom tab setup result is added on top, and the preference and layout loads run only
		/// while the result is still successful. Default button states are applied last, whatever
		/// the outcome.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			// The base class result is the starting value. It is overwritten, not combined, if the
			// surety bond collection cannot be created.
			Result res = base.SetDefaultValues();

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_AccountAlertCollection),
				AccountInformationViewerApplet.m_CompID_AccountAlertSummaryCollection);

			// The same Account moniker is created twice, once under the search ID and once under
			// the view ID, so the searched account and the viewed account are separate objects.
			base.CompList.Add(base.NewComponent("Welririx.Billing.Account"),
				AccountInformationViewerApplet.m_COMPID_AccountSearch);

			base.CompList.Add(base.NewComponent("Welririx.Billing.Account"),
				AccountInformationViewerApplet.m_COMPID_AccountView);

			base.CompList.Add(base.NewComponent("Welririx.Billing.AccountCollection"),
				AccountInformationViewerApplet.m_COMPID_AccountCollection);

			base.CompList.Add(base.NewComponent("Welririx.Billing.AccountServiceCollection"),
				AccountInformationViewerApplet.m_COMPID_ServiceCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_PagePreference),
				AccountInformationViewerApplet.m_CompID_PagePreference);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_GroupLayoutCollection),
				AccountInformationViewerApplet.m_CompID_GroupLayoutCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_QLinkLayoutCollection),
				AccountInformationViewerApplet.m_CompID_QLinkLayoutCollection);

			// Pending and resolved service requests each get their own collection instance from
			// the same moniker. The adjustment, deposit adjustment, bill and work order pairs
			// below follow the same pattern.
			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_ServiceRequestCollection),
				AccountInformationViewerApplet.m_CompID_PendSrvRequestCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_ServiceRequestCollection),
				AccountInformationViewerApplet.m_CompID_ResolvedSrvRequestCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_AdjustmentCollection),
				AccountInformationViewerApplet.m_CompID_PendAdjCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_AdjustmentCollection),
				AccountInformationViewerApplet.m_CompID_CompletedAdjustmentCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_DepositAdjustmentCollection),
				AccountInformationViewerApplet.m_CompID_PendDepAdjCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_DepositAdjustmentCollection),
				AccountInformationViewerApplet.m_CompID_CompletedDepAdjustmentCollection);

			base.CompList.Add(
				NewComponent(m_Moniker_OneoffChargeCollection),
				AccountInformationViewerApplet.m_CompID_PendOneoffChgCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_PaymentCollection),
				AccountInformationViewerApplet.m_CompID_UnpostedPaymentCollection);

			base.CompList.Add(
				NewComponent(m_Moniker_LogCollection),
				AccountInformationViewerApplet.m_CompID_LogCollection);

			base.CompList.Add(
				NewComponent(m_Moniker_Bill),
				AccountInformationViewerApplet.m_COMPID_CurrentBill);

			base.CompList.Add(
				NewComponent(m_Moniker_Bill),
				AccountInformationViewerApplet.m_COMPID_PriorBill);

			base.CompList.Add(
				NewComponent(m_Moniker_Payment),
				AccountInformationViewerApplet.m_COMPID_LastPayment);

			base.CompList.Add(
				NewComponent(m_Moniker_DepTransactionCollection),
				AccountInformationViewerApplet.m_CompID_DepTransactionCollection);

			base.CompList.Add(
				NewComponent(m_Moniker_AgingBlocksSetup),
				AccountInformationViewerApplet.m_CompID_AgingBlocksSetup);

			// Five separate delinquency history collections are created from one moniker so that
			// each history list is loaded and held independently.
			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_DelinquencyHistoryCollection),
				AccountInformationViewerApplet.m_CompID_DelinquencyHistoryCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_DelinquencyHistoryCollection),
				AccountInformationViewerApplet.m_CompID_ResolvedDelinquencysHistoryCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_DelinquencyHistoryCollection),
				AccountInformationViewerApplet.m_CompID_CollectionHistoryCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_DelinquencyHistoryCollection),
				AccountInformationViewerApplet.m_CompID_DelinquencysHistoryCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_DelinquencyHistoryCollection),
				AccountInformationViewerApplet.m_CompID_LienHistoryCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_BankruptcyCollection),
				AccountInformationViewerApplet.m_CompID_BankruptcyCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_DisputeCollection),
				AccountInformationViewerApplet.m_CompID_ResolvedDisputesCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_DisputeCollection),
				AccountInformationViewerApplet.m_CompID_PendingDisputeCollection);

			base.CompList.Add(
				base.NewComponent(AccountInformationViewerApplet.m_Moniker_ArrangementCollection),
				AccountInformationViewerApplet.m_CompID_ClosedArrangementCollection);

			base.CompList.Add(base.NewComponent(m_Moniker_RouteAddresses), m_CompID_RouteAddresses);

			base.CompList.Add(
				NewComponent(m_Moniker_ConsumptionValueTitleSetup),
				AccountInformationViewerApplet.m_CompID_ConsumptionValueTitleSetup);

			base.CompList.Add(
				NewComponent(m_Moniker_WorkOrderCollection),
				AccountInformationViewerApplet.m_CompId_PendingWorkOrderCollection);

			base.CompList.Add(
				NewComponent(m_Moniker_WorkOrderCollection),
				AccountInformationViewerApplet.m_CompID_CompletedWorkOrderCollection);

			base.CompList.Add(
				NewComponent(m_Moniker_DepositChargeCollection),
				AccountInformationViewerApplet.m_CompId_PendingDepositChargeCollection);

			base.CompList.Add(
				NewComponent(m_Moniker_RefundCollection),
				AccountInformationViewerApplet.m_CompId_PendingRefundCollection);
			
			base.CompList.Add(NewComponent(m_Moniker_BillTypeMessageCollection),
				AccountInformationViewerApplet.m_CompID_PendingBillTypeMessageCollection);


			// Create Surety Bond Collection
			ISuretyBondCollection suretyBonds = NewComponent(m_SURETYBONDCOLLECTIONMoniker, this.CurrentUser) as ISuretyBondCollection;

			if (suretyBonds != null) {
				base.CompList.Add(suretyBonds, m_SURETYBONDS);
			} else {
				// This assignment discards any earlier result, including a failure from
				// base.SetDefaultValues.
				res = new Result(
					this,
					CustomCodes.ComponentIsNull,
					ResultSeverity.Critical,
					"SuretyBond Collection is NULL in SetDefaultValues().");
			}

			base.CompList.Add(NewComponent(m_Moniker_AccountTradeWaste), m_CompID_AccountTradeWaste);

			base.CompList.Add(NewComponent(m_Moniker_MAPCustomTabSetup), m_CompID_MAPCustomTabSetup);

			// These flags start as false on every call, so the bill, prior bill and last payment
			// are treated as not yet loaded.
			SaveStateValue(AccountInformationViewerApplet.SVCurrentBillLoaded, false);
			SaveStateValue(AccountInformationViewerApplet.SVPriorBillLoaded, false);
			SaveStateValue(AccountInformationViewerApplet.SVLastPaymentLoaded, false);
			SaveStateValue("SectionPosition", 0);

			SaveStateValue(m_CurrUtilInfoTabIndex, 0);

			SaveStateValue(m_DepositCharge_Expansion, false);
			SaveStateValue(m_OneOffCharge_Expansion, false);
			SaveStateValue(m_CDRAccount, false);
			SaveStateValue(m_UtilityAccount, false);
			SaveStateValue(m_RouteSearched, false);

			// This is a direct cast, so a registered component of another type throws
			// InvalidCastException. The tab setup load runs even after an earlier failure, and its
			// result is added to res.
			IMAPCustomTabSetup mapTabSetup = (IMAPCustomTabSetup)CompList.GetByID(m_CompID_MAPCustomTabSetup);
			res += mapTabSetup.GetMAPCustomTabSetup();

			// The page preference and both layout collections are loaded only when every earlier
			// step succeeded.
			if (res.IsSuccess) {
				IAccountPagePreference pagePref = (IAccountPagePreference)base.CompList.GetByID(m_CompID_PagePreference);
				IAccountPageGroupLayoutCollection groupLayoutCollection = (IAccountPageGroupLayoutCollection)CompList.GetByID(m_CompID_GroupLayoutCollection);
				IAccountPageQLinkLayoutCollection qLinkLayoutCollection = (IAccountPageQLinkLayoutCollection)CompList.GetByID(m_CompID_QLinkLayoutCollection);

				if ((pagePref != null) && (groupLayoutCollection != null) && (qLinkLayoutCollection != null)) {
					// Replacing res here is safe because this branch is reached only when res is
					// successful.
					res = pagePref.LoadByCurrentUser();

					// When the current user has no saved preference, the default group layout is
					// loaded first. The default quick-link layout is loaded only if that succeeds.
					if (res.IsNoDataFound) {
						res += groupLayoutCollection.LoadDefault();
						if (res.IsSuccess) {
							res += qLinkLayoutCollection.LoadDefault();
						}
					} else if (res.IsSuccess) {
						// A saved preference chooses, separately for groups and for quick links,
						// between the default layout and the user's own layout. The quick-link
						// load is skipped if the group load failed.
						if (pagePref.IsDefaultGroupSetupUsed) {
							res += groupLayoutCollection.LoadDefault();
						} else {
							res += groupLayoutCollection.LoadByCurrentUser();
						}

						if (res.IsSuccess) {
							if (pagePref.IsDefaultQLinkSetupUsed) {
								res += qLinkLayoutCollection.LoadDefault();
							} else {
								res += qLinkLayoutCollection.LoadByCurrentUser();
							}
						}
					}
				} else {
					// This branch is reached when any of the three preference or layout components
					// is missing from CompList. It replaces the result with a critical one, and no
					// layouts are loaded.
					res = new Result(this,
						AccountInformationViewerApplet.CustomCodes.ComponentIsNullFromCompList,
						ResultSeverity.Critical,
						"Component was null in LoadOtherComponents().");
				}
			}

			// Set default states of applet buttons
			SetDefaultAppletSates();

			return res;
		}
		#endregion
	}
	#endregion
}
