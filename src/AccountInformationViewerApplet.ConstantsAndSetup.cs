/*
 * Holds the lookup keys, message IDs, result codes and helper routines of the account information
 * viewer applet. Components are fetched from the shared CompList by the ID strings declared here,
 * chiefly the viewed account, the search account and the account collection. Each helper builds up
 * a Result with += and checks IsSuccess before taking its next step. The render helpers add group
 * areas and labels to a DynamicGUI, calling SetParent before each addition to choose where it
 * goes. Other helpers toggle tabs through page commands, launch child applets, reorder accounts,
 * reload surety bonds and reset cached profile state values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.Linq.Expressions;

using Welririx.Core;
using Welririx.Billing;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.CRM;
using Welririx.Resources;
using System.Linq;
using Welririx.MeterManagement.Water;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
    public partial class AccountInformationViewerApplet : Welririx.UI.Web.InfoViewerApplet
    {
        #region Custom Constants

        #region Custom Constants: Component IDs

        /// <summary>
        /// Each component ID below is a key for a component held in CompList, paired with a dotted
        /// moniker of the same form this file passes to NewComponent and CallChildApplet. Several
        /// IDs share one moniker, such as the pending and resolved service request collections.
        /// </summary>
        private static string m_CompID_MAPCustomTabSetup = "MAP Custom Tab Setup";
        private static string m_Moniker_MAPCustomTabSetup = "Welririx.Billing.MAPCustomTabSetup";

        private static string m_CompID_AccountAlertSummaryCollection = "AccountAlertCollection Summary";
        private static string m_Moniker_AccountAlertCollection = "Welririx.Billing.AccountAlertCollection";
        /// <summary>
        /// The search account and the viewed account are separate CompList entries.
        /// CreateIdentityAccount acts on the search account, while the surety bond, trade waste and
        /// tab helpers read the viewed account.
        /// </summary>
        private static string m_COMPID_AccountSearch = "Account";
        private static string m_COMPID_AccountView = "ViewAccount";
        private static string m_COMPID_AccountCollection = "AccountCollection";
        private static string m_CompID_PagePreference = "AccountPagePreference";
        private static string m_Moniker_PagePreference = "Welririx.Billing.AccountPagePreference";
        private static string m_CompID_GroupLayoutCollection = "AccountPageGroupLayoutCollection";
        private static string m_Moniker_GroupLayoutCollection = "Welririx.Billing.AccountPageGroupLayoutCollection";
        private static string m_CompID_QLinkLayoutCollection = "AccountPageQLinkLayoutCollection";
        private static string m_Moniker_QLinkLayoutCollection = "Welririx.Billing.AccountPageQLinkLayoutCollection";
        private static string m_CompID_PendSrvRequestCollection = "PendingSrvRequestCollection";
        private static string m_CompID_ResolvedSrvRequestCollection = "ResolvedSrvRequestCollection";
        private static string m_Moniker_ServiceRequestCollection = "Welririx.CRM.ServiceRequestCollection";
        private static string m_CompID_LogCollection = "LogCollection";
        private static string m_Moniker_LogCollection = "Welririx.Billing.LogCollection";
        private static string m_CompID_PendAdjCollection = "PendingAdjustmentCollection";
        private static string m_Moniker_AdjustmentCollection = "Welririx.Billing.AdjustmentCollection";
        private static string m_CompID_PendDepAdjCollection = "PendingDepAdjustmentCollection";
        private static string m_Moniker_DepositAdjustmentCollection = "Welririx.Billing.DepositAdjustmentCollection";
        private static string m_CompID_UnpostedPaymentCollection = "UnpostedPaymentCollection";
        private static string m_Moniker_PaymentCollection = "Welririx.Billing.PaymentCollection";
        private static string m_CompID_PendOneoffChgCollection = "PendingOneoffChargeCollection";
        private static string m_Moniker_OneoffChargeCollection = "Welririx.Billing.OneoffChargeCollection";
        private static string m_CompID_ConsumptionValueTitleSetup = "ConsumptionValueTitleSetup";
        private static string m_Moniker_ConsumptionValueTitleSetup = "Welririx.Billing.ConsumptionValueTitleSetup";
        private static string m_COMPID_CurrentBill = "CurrentBill";
        private static string m_COMPID_PriorBill = "PriorBill";
        private static string m_COMPID_LastPayment = "LastPayment";
        private static string m_Moniker_Bill = "Welririx.Billing.Bill";
        private static string m_Moniker_Payment = "Welririx.Billing.Payment";
        private static string m_CompID_DepTransactionCollection = "DepositTransactionCollection";
        private static string m_Moniker_DepTransactionCollection = "Welririx.Billing.DepositTransactionCollection";
        private static string m_Moniker_DepTransaction = "Welririx.Billing.DepositTransaction";
        private static string m_CompID_AgingBlocksSetup = "AgingBlocksSetup";
        private static string m_Moniker_AgingBlocksSetup = "Welririx.Billing.AgingBlocksSetup";
        private static string m_CompID_RouteAddresses = "RouteAddresses";
        private static string m_Moniker_RouteAddresses = "Welririx.MeterManagement.Water.RouteAddresses";
        private static string m_CompID_DelinquencyHistoryCollection = "DelinquencyHistoryCollection";
        private static string m_CompID_CollectionHistoryCollection = "CollectionHistoryCollection";
        private static string m_CompID_DelinquencysHistoryCollection = "DelinquencysHistoryCollection";
        private static string m_CompID_ResolvedDelinquencysHistoryCollection = "ResolvedDelinquencysHistoryCollection";
        private static string m_CompID_LienHistoryCollection = "LienHistoryCollection";
        private static string m_Moniker_DelinquencyHistoryCollection = "Welririx.Billing.DelinquencyHistoryCollection";
        private static string m_CompID_BankruptcyCollection = "BankruptcyCollection";
        private static string m_Moniker_BankruptcyCollection = "Welririx.Billing.BankruptcyCollection";
        private static string m_CompId_PendingWorkOrderCollection = "PendingWorkOrderCollection";
        private static string m_Moniker_WorkOrderCollection = "Welririx.WorkManagement.WorkOrderCollection";
        private static string m_CompID_CompletedWorkOrderCollection = "CompletedWordOrderCollection";
        private static string m_CompID_CompletedAdjustmentCollection = "CompletedAdjustmentCollection";
        private static string m_CompID_CompletedDepAdjustmentCollection = "CompletedDepAdjustmentCollection";
        private static string m_CompID_ResolvedDisputesCollection = "ResolvedDisputesCollection";
        private static string m_CompID_PendingDisputeCollection = "PendingDisputeCollection";
        private static string m_Moniker_DisputeCollection = "Welririx.Billing.DisputeCollection";
        private static string m_CompID_ClosedArrangementCollection = "ClosedArrangementCollection";
        private static string m_Moniker_ArrangementCollection = "Welririx.Billing.PaymentArrangementCollection";
        private static string m_CompID_PendingBillTypeMessageCollection = "PendingBillTypeMessagesCollection";
        private static string m_Moniker_BillTypeMessageCollection = "Welririx.Billing.BillTypeMessagesSetupCollection";
        private static string m_CompId_PendingDepositChargeCollection = "PendingDepositChargeCollection";
        private static string m_Moniker_DepositChargeCollection = "Welririx.Billing.DepositChargeCollection";
        private static string m_CompId_PendingRefundCollection = "PendingRefundCollection";
        private static string m_Moniker_RefundCollection = "Welririx.Billing.RefundCollection";
        private static string m_CompID_AccountTradeWaste = "AccountTradeWaste";
        private static string m_Moniker_AccountTradeWaste = "Welririx.Billing.AccountTradeWaste";

        #endregion

        #region Custom Constants: Message Catalog IDs

        /// <summary>
        /// Message catalog IDs name localized text entries. RenderBudgetBillingPlans loads such
        /// entries through ServerApplication.Strings.LoadLocalString, for example with the keys
        /// BudgetBillingPlan and NotCurrentlyOnBudgetBilling.
        /// </summary>
        private static string m_MsgId_NoCurrentBill = "NoCurrentBill";
        private static string m_MsgId_NoPriorBill = "NoPriorBill";
        private static string m_MsgId_ComingSoon = "ComingSoon";
        private static string m_MsgId_FirstRecord = "FirstRecord";
        private static string m_MsgId_LastRecord = "LastRecord";
        private static string m_MsgId_NoSearchParam = "NoSearchParam";
        private static string m_MsgId_NoLastPayment = "NoLastPayment";
        private static string m_MsgId_NoAccRight = "UserHasNoAccRight";
        private static string m_MsgId_NoSelectedItem = "NoSelectedItem";
        private static string m_MsgId_NotAddressBased = "NotAddressBased";        
        private static string m_MsgId_RequireUtilityLic = "RequireUtilityLic";

        #endregion

        #region Custom Constants: Tabs IDs

        private static string m_MsgId_NoLastAccountTradeWaste = "NoLastAccountTradeWaste";
        #endregion

        #region Custom Constants: Access

        private static string m_MsgId_ActivatePayArngSwitch = "ActivatePayArngSwitch";

        private static string m_NOTALLOWEDADDSERVICE = "NotAllowedAddService";

        #endregion

        #endregion

        #region Custom Enums

        /// <summary>
        /// Numeric codes placed in the Result objects this applet builds. Here, ComponentIsNull
        /// marks a missing looked-up or created component, and ComponentIsNullFromCompList is used
        /// by the trade waste launchers. Only FAILEDOperation and ERRORLoadingDOMObject are
        /// compile-time constants; the other members are mutable static fields, so they cannot
        /// appear in case labels or other constant expressions.
        /// </summary>
        public struct CustomCodes
        {
            public const long FAILEDOperation = 4;
            public const long ERRORLoadingDOMObject = 6;
            public static long GridStateIsNull = 0;
            public static long ComponentIsNullFromCompList = 1;
            public static long ComponentIsNull = 2;
            public static long ControlNotFound = 3;
            public static long FAILEDLoad = 5;
            public static long ControlExpectationFailure = 7;

        }

        #endregion

        #region Inner Class
        /// <summary>
        /// Maps a period unit to a number of chart points (Frequency) and the months each point
        /// covers (MonthSteps). The unit constants are used as case labels, so they must be
        /// compile-time constant strings. Any unmatched unit, including null, falls to the monthly
        /// setting.
        /// </summary>
        private class ChartPreference
        {
            public int Frequency;
            public int MonthSteps;

            public ChartPreference(string unit)
            {
                Init(unit);
            }

            /// <summary>
            /// Total span in months. Monthly gives 13 x 1 = 13, quarterly gives 5 x 3 = 15 and
            /// trimester gives 4 x 4 = 16, so each setting covers slightly more than a year.
            /// </summary>
            public int NumberOfMonths
            {
                get
                {
                    return Frequency * MonthSteps;
                }
            }

            private void Init(string unit)
            {
                Frequency = 0;
                MonthSteps = 0;

                switch (unit)
                {
                    case m_UNIT_Month:
                        Frequency = 13;
                        MonthSteps = 1;
                        break;
                    case m_UNIT_Quarter:
                        Frequency = 5;
                        MonthSteps = 3;
                        break;
                    case m_UNIT_Trimester:
                        Frequency = 4;
                        MonthSteps = 4;
                        break;
                    default:
                        Frequency = 13;
                        MonthSteps = 1;
                        break;
                }
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Adds the BUDGET BILLING group area and fills it from the account's budget billing plans,
        /// ordered by end date. The group area is added even when the account has no plans; in that
        /// case it shows only its title. Every per-plan control ID ends with BudgetBillingPlanKey,
        /// which keeps the IDs unique when several plans are listed.
        /// </summary>
        private Result RenderBudgetBillingPlans(DynamicGUI dynamicGUI, IAccount account)
        {
            Result res = Result.Success;

            GroupArea groupArea = new GroupArea();
            groupArea.Title = "BUDGET BILLING";
            groupArea.ID = "gaBudgetBillingPlans";
            groupArea.DebugShowTableLines = true;
            groupArea.FollowsRightEdge = true;
            groupArea.LayoutStyle = GroupArea.AutoLayoutStyle.Layout5Column_WideLabels_1_1_1_1_WideControl;
            groupArea.IconUrl = "Billing/32x32_OneOffCharges.gif";
            dynamicGUI.AddGroupArea(groupArea);
            dynamicGUI.SetParent("gaBudgetBillingPlans");

            if (res.IsSuccess)
            {
                // Sets the plan collection's ordering to PlanEndDate descending before the
                // collection is enumerated below, so the latest-ending plans come first.
                res += account.BudgetBillingPlans.SetOrderBy<IBudgetBillingPlan>(
                    new System.Linq.Expressions.Expression<Func<IBudgetBillingPlan, object>>[] { p => OrderBy.Desc(p.PlanEndDate) });

                if (account.BudgetBillingPlans.Count > 0)
                {
                    dynamicGUI.SetParent("gaBudgetBillingPlans");
                    string colMsg = string.Empty;

                    // When the account is on budget billing, only plans with Pending status get a
                    // row. An on-budget account with no pending plan therefore shows only the
                    // history link.
                    if (account.OnBudgetBilling)
                    {
                        foreach (IBudgetBillingPlan bbp in account.BudgetBillingPlans)
                        {
                            if (bbp.Status == BudgetBillingPlanStatus.Pending)
                            {
                                // The text template becomes the parent of the code label, so the
                                // parent is set back to the group area before the Review Details
                                // link is added; otherwise the link would be nested inside the
                                // template.
                                res += dynamicGUI.AddTextTemplate("ttBudgetBillingPlan_" + bbp.BudgetBillingPlanKey.ToString(), "{0}", 360, true, "BulletImage.gif");
                                // colMsg is reloaded from the catalog for each plan and then
                                // extended with three non-breaking spaces and the upper-cased plan
                                // code. Because res accumulates, once any step fails the code
                                // labels of all later plans are skipped, while their templates and
                                // links are still added.
                                res += ServerApplication.Strings.LoadLocalString(ref colMsg, this, "BudgetBillingPlan");

                                if (res.IsSuccess)
                                {
                                    colMsg = colMsg + "&nbsp;&nbsp;&nbsp;" + bbp.BudgetBillingPlanSetup.Code.ToUpper();
                                    dynamicGUI.SetParent("ttBudgetBillingPlan_" + bbp.BudgetBillingPlanKey.ToString());
                                    res += dynamicGUI.AddLabel("lblBudgetBillingCode_" + bbp.BudgetBillingPlanKey.ToString(), colMsg);
                                }

                                dynamicGUI.SetParent("gaBudgetBillingPlans");                                
                                res += dynamicGUI.AddLabel("lblPlan_" + bbp.BudgetBillingPlanKey.ToString(), "Review Details", "OnClickBudgetBillingInfoviewer");
                            }
                        }

                        dynamicGUI.SetParent("gaBudgetBillingPlans");
                        // The history link call here differs from the one in the not-on-budget
                        // branch only in its last argument: true here, false there.
                        res += dynamicGUI.AddLabel("lblViewBudgetBillingHistoryLink", "View Budget Billing History", "OnClickViewBudgetBillingHistory", true, DynamicGUI.ControlAlignment.Center, true);                                
                    }
                    else
                    {
                        // In this branch the message is loaded before the template is added, and
                        // the label is added only if both steps succeeded.
                        res += ServerApplication.Strings.LoadLocalString(ref colMsg, this, "NotCurrentlyOnBudgetBilling");            
                        res += dynamicGUI.AddTextTemplate("ttBudgetBillingPlan_NotOnBudgetBilling", "{0}", 360, true, "BulletImage.gif");                        
                        if (res.IsSuccess)
                        {
                            dynamicGUI.SetParent("ttBudgetBillingPlan_NotOnBudgetBilling");
                            res += dynamicGUI.AddLabel("lblNotOnBudgetBilling", colMsg);
                        }
                        dynamicGUI.SetParent("gaBudgetBillingPlans");
                        res += dynamicGUI.AddLabel("lblViewBudgetBillingHistoryLink", "View Budget Billing History", "OnClickViewBudgetBillingHistory", true, DynamicGUI.ControlAlignment.Center, false);        
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Adds an AJAX user control container for the transactions tab, loads TransactionSwap.ascx
        /// into it through SwapView, and then updates the tab controls for the transactions tab
        /// title. SwapView targets the decorated form of the container ID, so it must run after the
        /// container has been added. Each step runs only if all earlier steps succeeded.
        /// </summary>
        private Result RenderTransactions(DynamicGUI p_objDynamicGUI, IAccount oAccount)
        {
            Result res = Result.Success;

            //Transaction collection Tab - AJAX contained
            UserControlContainer uccTransactions = new UserControlContainer();
            uccTransactions.ID = "uccTran";
            uccTransactions.ResizesToContent = false;

            //Maintain our look-n-feel
            uccTransactions.FollowsRightEdge = true;
            // The height comes from m_TxtLabel_Width as a pixel value. Because ResizesToContent is
            // off, the container keeps this fixed height.
            uccTransactions.Height = System.Web.UI.WebControls.Unit.Pixel(m_TxtLabel_Width);

            res += p_objDynamicGUI.AddUserContrlContainer(uccTransactions);

            if (res.IsSuccess)
            {
                res += SwapView(GetDecoratedName("uccTran"), PagePath + "/TransactionSwap.ascx");
            }

            //Hide/Show maintenance tab visibility
            if (res.IsSuccess)
            {
                res += ShowHideTabPageControls(m_TransactionsTabTtl);
            }

            return res;
        }

        /// <summary>
        /// Sets the search account's status to Active, creates its CDR account, and on success
        /// refreshes the viewer with that account. If the component is missing, res is replaced
        /// with an error rather than added to.
        /// </summary>
        private Result CreateIdentityAccount()
        {
            Result res = Result.Success;
            // Locate Create Account Info.
            IAccount account = CompList.GetByID(m_COMPID_AccountSearch) as IAccount;
            if (account != null)
            {
                account.Status = AccountStatus.Active;

                res += account.CreateCDRAccount();

                // Retreive then Refresh infoviewer.
                if (res.IsSuccess)
                {
                    res += RefreshAccountInformationViewer(account);
                }
            }
            else
            {
                res = new Result(this
                    , CustomCodes.ComponentIsNull
                    , ResultSeverity.Error
                    , "Account Component is null in OnClickCreateIdentityAccount().");
            }

            return res;
        }

        /// <summary>
        /// Reorders the cached account collection into three groups. Accounts of the given identity
        /// come first, then accounts whose responsible party is that identity, then the rest in
        /// their enumerated order. Matches are moved stage by stage into a fresh collection and
        /// removed from the cached one, so an account matched in the first stage cannot be added
        /// again in the second. Example: cached [A, B, C], where C matches by identity and A by
        /// responsible party, becomes [C, A, B].
        /// </summary>
        private Result SortAccountsForDisplay(IContactIdentity p_objContactIdentity)
        {
            Result res = Result.Success;
            ArrayList arrExcludedAccounts = new ArrayList();
            IAccountCollection accountCol = ServerApplication.NewComponent("Welririx.Billing.AccountCollection", CurrentUser) as IAccountCollection;
            IAccountCollection excludedAccountCollection = CompList.GetByID(m_COMPID_AccountCollection) as IAccountCollection;

            if (accountCol != null && excludedAccountCollection != null)
            {
                // #0 Find all matches on the Identity first.
                foreach (IAccount account in excludedAccountCollection)
                {
                    // Identity matches compare IdentityKey values. The responsible party stage
                    // below instead compares the ResponsibleParty object itself to the argument
                    // with ==.
                    if (account.Identity.IdentityKey == p_objContactIdentity.IdentityKey)
                    {
                        res += accountCol.Add(account);

                        if (res.IsSuccess)
                        {
                            // Keys are only collected here, so the collection stays unchanged
                            // while foreach walks it. Removal happens after the loop.
                            arrExcludedAccounts.Add(account.AccountKey);
                        }
                    }
                }

                if (res.IsSuccess)
                {
                    // Each stored key is cast back to int as it is read from the ArrayList.
                    foreach (int p_iKey in arrExcludedAccounts)
                    {
                        res += excludedAccountCollection.RemoveByKey(p_iKey);
                    }
                    arrExcludedAccounts.Clear();
                }

                // #1 Find all additional matches on Responsible Party second.
                if (res.IsSuccess)
                {
                    foreach (IAccount account in excludedAccountCollection)
                    {
                        if (account.ResponsibleParty == p_objContactIdentity)
                        {
                            res += accountCol.Add(account);

                            if (res.IsSuccess)
                            {
                                arrExcludedAccounts.Add(account.AccountKey);
                            }
                        }
                    }

                }

                if (res.IsSuccess)
                {
                    foreach (int p_iKey in arrExcludedAccounts)
                    {
                        res += excludedAccountCollection.RemoveByKey(p_iKey);
                    }
                    arrExcludedAccounts.Clear();
                }

                // #2 Re-merge the deserialized Account Collection with the excluded Account collection.
                if (res.IsSuccess)
                {
                    // The accounts left over match neither rule and are appended after all
                    // matches.
                    foreach (IAccount account in excludedAccountCollection)
                    {
                        res += accountCol.Add(account);
                    }

                    if (res.IsSuccess)
                    {
                        res += excludedAccountCollection.Clear();
                    }
                }

                // #3 Copy the new Account collection into the deserialized
                if (res.IsSuccess)
                {
                    // CopyFrom refills the now-empty cached collection, so the same object stays
                    // under m_COMPID_AccountCollection instead of being replaced in CompList.
                    res += excludedAccountCollection.CopyFrom(accountCol);
                }

            }
            else
            {
                res = new Result(this
                    , CustomCodes.ComponentIsNull
                    , ResultSeverity.Error
                    , "Account Collection Component is null in SortAccountsForDisplay().");
            }
            return res;
        }

        /// <summary>
        /// Sets p_bHasAddressSearchValue to whether any control in the named child applet's
        /// identity section holds a value. It finds the decorator prefix first, then tests every
        /// control whose key contains that prefix. A non-bool value counts when its string form is
        /// longer than one character, so a single character such as "A" is ignored. A bool counts
        /// only when true, which the separate check needs because false converts to the
        /// five-character text False. The flag stays false when the child applet reports no data.
        /// </summary>
        private Result CheckSearch(string p_sAppletMoniker, ref bool p_bHasAddressSearchValue)
        {
            Result res = Result.Success;
            bool p_value = NullDefault.BoolDefault;
            VisualApplet p_objVApplet;
            string sDecoratorName = NullDefault.StringDefault;

            res += GetChildApplet(p_sAppletMoniker, out p_objVApplet);

            if (!res.IsNoDataFound)
            {
                IDictionaryEnumerator controlsDE = p_objVApplet.ControlValues.GetEnumerator();
                res += GetIdentityDecoratedName(p_sAppletMoniker, controlsDE, out sDecoratorName);

                if (res.IsSuccess)
                {
                    // GetIdentityDecoratedName has already advanced this shared enumerator past
                    // the matching key, so it is reset here to scan all controls from the start.
                    controlsDE.Reset();
                    while (controlsDE.MoveNext())
                    {
                        if (controlsDE.Key.ToString().IndexOf(sDecoratorName) > -1)
                        {
                            if (Converter.CastToString(controlsDE.Value).Length > 1)
                            {
                                if (controlsDE.Value is bool)
                                {
                                    if ((bool)controlsDE.Value)
                                    {
                                        p_value = true;
                                        break;
                                    }
                                    continue;
                                }
                                else
                                {
                                    p_value = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // The out value is assigned on every path, including when no child applet data was
            // found.
            p_bHasAddressSearchValue = p_value;

            return res;
        }

        /// <summary>
        /// Advances the given enumerator until a key contains EBFIRSTNAME (for the contact identity
        /// control applet) or SEARCHEDIT (for any other moniker). Keys are compared in upper case,
        /// so their casing does not matter. The decorator is the part of the key before the first
        /// underscore; for example, ucIdent_ebFirstName gives ucIdent. It always returns success.
        /// With no match the name keeps its default, and the enumerator is left at the match or at
        /// the end, so callers must reset it before reusing it.
        /// </summary>
        private Result GetIdentityDecoratedName(string p_sAppletMoniker, IDictionaryEnumerator p_deIdentityControls, out string p_sDecoratorName)
        {
            Result res = Result.Success;
            p_sDecoratorName = NullDefault.StringDefault;

            while (p_deIdentityControls.MoveNext())
            {
                if (p_sAppletMoniker == "Welririx.Resources.ContactIdentityControlApplet")
                {
                    if (p_deIdentityControls.Key.ToString().ToUpper().Contains("EBFIRSTNAME"))
                    {
                        p_sDecoratorName = p_deIdentityControls.Key.ToString().Split('_')[0];
                        break;
                    }
                }
                else
                {
                    if (p_deIdentityControls.Key.ToString().ToUpper().Contains("SEARCHEDIT"))
                    {
                        p_sDecoratorName = p_deIdentityControls.Key.ToString().Split('_')[0];
                        break;
                    }
                }
            }

            return res;
        }

        #region Surety Bonds Handlers

        /// <summary>
        /// Display Surety Bond Gird according the account class
        /// </summary>
        private Result SetSuretyBondGridVisibility()
        {
            // The group area is changed only when both the viewed account and the gaSuretyBond
            // control are found; otherwise nothing changes and success is returned. Bonds are
            // loaded only when the account class allows them, and hiding the grid does not clear
            // its data.
            Result res = Result.Success;
            IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;
            GroupArea gaSuretyBond = FindControl("gaSuretyBond") as GroupArea;
            if (account != null && gaSuretyBond != null) 
            {
                // Set grid visibility
                if (account.Class.AllowSuretyBond == true) 
                {
                    gaSuretyBond.Visible = true;

                    // Load and set the grid
                    res += LoadSuretyBonds();
                }
                else 
                {
                    gaSuretyBond.Visible = false;
                }
            }
            return res;
        }

        /// <summary>
        /// Retrieve access ID for Editing Insurance Section
        /// </summary>
        private int GetAccountClassAccessId(IAccount account) 
        {
            // Looks up the access ID named by the account class path; for example, class code RES
            // gives Billing/Account/Manage Account/Update/RES, and a null account gives the path
            // ending in a bare slash. Any lookup error stays in this local Result and is not
            // returned. When the lookup fails or yields zero or less, the fixed fallback ID is
            // returned instead.
            Result res = Result.Success;
            int accessId = 0;
            string accClass = string.Empty;
            if (account != null)
            {
                accClass = account.Class.Code;
            }
            accessId = CurrentUser.GetAccessId(string.Format("Billing/Account/Manage Account/Update/{0}", accClass), ref res); 
            if (res.IsSuccess && accessId > 0)
            {
                return accessId;
            }
            else 
            {
                return 36331;
            }
        }

        private Result LoadSuretyBonds()
        {
            // Reloads the viewed account's surety bonds with Load and mirrors them into the
            // collection cached under m_SURETYBONDS. The cache is cleared first so bonds that are
            // gone do not linger. A missing cached collection or account adds an error to res;
            // when only the cached collection is missing, the account's own bonds are still
            // reloaded.
            Result res = Result.Success;

            ISuretyBondCollection suretyBonds;
            suretyBonds = CompList.GetByID(m_SURETYBONDS) as ISuretyBondCollection;
            IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;

            if (account != null)
            {
                //Load SuretyBonds that were inserted through the SuretyBond page.
                res += account.SuretyBonds.Load();
                if (res.IsSuccess)
                {
                    // Clear Existing collection and update collection...
                    if (suretyBonds != null)
                    {
                        res += suretyBonds.Clear();
                        if (res.IsSuccess)
                        {
                            res += suretyBonds.CopyFrom(account.SuretyBonds);
                        }
                    }
                    else
                    {
                        res += new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Error, "SuretyBondCollection object is NULL in LoadSuretyBonds().");
                    }
                }
            }
            else
            {
                res += new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Error, "Account object is NULL in LoadSuretyBonds().");
            }
            return res;
        }

        /// <summary>
        /// Delete selected Surety Bond on the grid.
        /// </summary>
        private Result DeleteSuretyBond() 
        {
            // Deletes the bond keyed by the first entry of the grid's DeletedKeys: a new bond
            // component is built carrying only that key, and Delete is called on it. Any further
            // keys in DeletedKeys are not deleted here. After a successful delete the cache is
            // reloaded before the grid refresh, so the grid redraws without that bond. When no
            // grid state is found, nothing happens and success is returned.
            Result res = Result.Success;
            GridState Grid = GetControlValueContaining(m_SURETYBONDGrid) as GridState;

            if (Grid != null)
            {
                // Create surety bond object, fill it with key and delete.
                ISuretyBond suretyBond = NewComponent(m_SURETYBONDMoniker, CurrentUser.UserInfo) as ISuretyBond;
                if (suretyBond != null)
                {
                    suretyBond.SuretyBondKey = Converter.CastToInt(Grid.DeletedKeys[0]);
                    res += suretyBond.Delete();
                    
                }
                else
                {
                    res += new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Error, "Could not Create Surety Bond Object in ValidateSuretyBondData().");
                }

                // Update the grid.
                if (res.IsSuccess)
                {
                    res += LoadSuretyBonds();
                }
                if (res.IsSuccess)
                {
                    res += Grid.Refresh(true);
                }
            }

            return res;
        }
        #endregion

        #region Trade Waste

        /// <summary>
        /// Open Sampling Page
        /// </summary>
        private Result LaunchAssetBased()
        {
            // Loads the viewed account's services with the flag true and branches on how many
            // there are. Exactly one service is copied into a new AccountService component, whose
            // key opens the sample applet directly. Zero or several services open the services
            // listing applet in TradeWasteSample mode. The direct cast throws if the entry holds
            // another type. If the AccountService component cannot be created, nothing is launched
            // and success is returned.
            Result res = Result.Success;

            IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);
            if (account != null)
            {
                IAccountService accountService = NewComponent("Welririx.Billing.AccountService", CurrentUser) as IAccountService;
                if (accountService != null)
                {
                    res += account.AccountServices.GetAccountServices(account.AccountKey, true);

                    if (account.AccountServices.Count == 1)
                    {
                        res += accountService.CopyFrom(account.AccountServices[0]);

                        if (res.IsSuccess)
                            res += this.CallChildApplet("Welririx.Billing.TradeWasteSampleApplet", new EventDelegate(OnPopupClose), accountService.AccountServiceKey);
                        else
                            res += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Failed to copy Account Service component in LaunchAssetBased()");
                    }
                    else
                        res += this.CallChildApplet("Welririx.Billing.AccountServicesListingApplet", new EventDelegate(OnPopupClose), account.AccountKey, "TradeWasteSample");
                }
            }
            else
                res += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account component is null in OnClickTradeWasteSamples()");

            return res;
        }

        /// <summary>
        /// Open Account Trade Waste Information Page
        /// </summary>
        private Result LaunchNonAssetBased()
        {
            // Uses the same count-based branch as LaunchAssetBased, but loads services with the
            // flag false. A single service is passed as the object itself to the trade waste
            // information applet, while zero or several services open the listing applet in
            // AccountTradeWaste mode. Both popups report back through OnPopupClose.
            Result res = Result.Success;
            IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);
            if (account != null)
            {
                res += account.AccountServices.GetAccountServices(account.AccountKey, false);

                if (account.AccountServices.Count == 1)
                    res += this.CallChildApplet("Welririx.Billing.ManageAccountTradeWasteInformationApplet", new EventDelegate(OnPopupClose), account.AccountServices[0]);
                else
                    res += this.CallChildApplet("Welririx.Billing.AccountServicesListingApplet", new EventDelegate(OnPopupClose), account.AccountKey, "AccountTradeWaste");
            }
            else
                res += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account component is null in CheckLaunchServiceGrid()");

            return res;
        }
        #endregion

        /// <summary>
        /// Show Hide Tab page Custom tab based on MapCustomTabSetup visibility
        /// </summary>
        private Result SetCustomTabVisibility()
        {
            // The custom tab is shown only when the setup key is greater than 1 and IsVisible is
            // set. A key of 0 or 1 hides the tab regardless of IsVisible.
            Result res = Result.Success;
            bool tabVisible = NullDefault.BoolDefault;
            IMAPCustomTabSetup objMapCustomTabSetup = (IMAPCustomTabSetup)CompList.GetByID(m_CompID_MAPCustomTabSetup);
            
            if (objMapCustomTabSetup.MAPCustomTabSetupKey > 1)
            {
                tabVisible = objMapCustomTabSetup.IsVisible;
            }

            // The tab panel ID is the decorator prefix saved in state under DecoratorTabpane,
            // followed by m_TabPanelId. With no saved prefix, the default string is used as the
            // prefix.
            string sDecoratorTabpane = NullDefault.StringDefault;
            if (GetStateValue("DecoratorTabpane") != null)
            {
                sDecoratorTabpane = (string)GetStateValue("DecoratorTabpane");
            }
            // Toggle Custom Tab based on the MapCustomTabSetup
            res += Page.AddCommand(new CmdShowTab((sDecoratorTabpane + m_TabPanelId), m_CustomTabId, tabVisible));
            return res;
        }

        /// <summary>
        /// Show Hide Maintenance Tab based on access
        /// </summary>
        private Result SetMaintenanceTabVisibility()
        {
            // The maintenance tab is shown only to users holding the manage account update access
            // and hidden for everyone else. The show-tab command is added on every call, so the
            // tab state is set either way, using the same DecoratorTabpane prefix as the custom
            // tab.
            Result res = Result.Success;
            bool tabVisible = NullDefault.BoolDefault;
            IUser user = CurrentUser;
            
            if (user.HasAccess(accid_ManageAccount_Update))
            {
                tabVisible = true;
            }
            
            string sDecoratorTabpane = NullDefault.StringDefault;
            if (GetStateValue("DecoratorTabpane") != null)
            {
                sDecoratorTabpane = (string)GetStateValue("DecoratorTabpane");
            }
            
            // Toggle Maintenance Tab based on access
            res += Page.AddCommand(new CmdShowTab((sDecoratorTabpane + m_TabPanelId), m_MaintenanceTabId, tabVisible));
            return res;
        }

       
        #region Profile Summary Handler

        /// <summary>
        /// Set default profile summary applet states to close cached state if any
        /// </summary>
        private void SetDefaultAppletSates()
        {
            // Marks all four profile sections as changed and clears their cached objects, so
            // previously cached profile data is not reused. It also turns the edit flags off, sets
            // the empty box flag, clears the closed account flag, and marks the current bill,
            // prior bill and last payment panels as not loaded.
            SaveStateValue(m_ProfileAccount_Changed, true);
            SaveStateValue(m_ProfileContacts_changed, true);
            SaveStateValue(m_ProfileAccountValues_Changed, true);
            SaveStateValue(m_ProfileAttachments_Changed, true);

            SaveStateValue(m_ProfileAccount_Obj, null);
            SaveStateValue(m_ProfileContacts_Obj, null);
            SaveStateValue(m_ProfileAccountValues_Obj, null);
            SaveStateValue(m_ProfileAttachments_Obj, null);

            SaveStateValue(m_EnableProfileAccountField, false);
            SaveStateValue(m_EnableProfileAccountValues, false);
            SaveStateValue(m_bEmptyBox, true);
            SaveStateValue(SVClosedAccount, false);

            // Panel State Values
            SaveStateValue(SVCurrentBillLoaded, false);
            SaveStateValue(SVPriorBillLoaded, false);
            SaveStateValue(SVLastPaymentLoaded, false);

        }        
       
        #endregion

        #endregion

        public static string m_ProductFamilly_Billing = "Billing";

    }     
}
