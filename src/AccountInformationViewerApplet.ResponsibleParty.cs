/*
 * Drives the account viewer applet's page controls. It hands a button-state command to the page,
 * pushes the account's address key into child address applets and reads the account key. On each
 * tab it switches link templates and visibility by account flags, feature switches, the server
 * license and the current user's access rights. Most methods fetch the same account component from
 * CompList by m_COMPID_AccountView and fold every call's Result into one value with +=, so one
 * failure marks the return without stopping later steps. The group-area builders add one bulleted
 * label per record to a DynamicGUI, passing names through BuildNameString to encode and wrap them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Text;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Billing;

namespace Welririx.Billing
{
	public partial class AccountInformationViewerApplet : Welririx.UI.Web.InfoViewerApplet
	{

            #region "Methods"
        #region Private Methods for Item Page disable/enable
            /// <summary>
            /// Disables Tells applet to diasble the "Previous" button in the lookup
            /// </summary>
            /// <returns></returns>
            private Result DisablePreviousButton(bool Disable)
            {
                // Starts as Success, so only the Result of AddCommand can mark the return as
                // failed. The Disable flag is passed straight through, so false re-enables the
                // btnViewPrev button.
                Result result = Result.Success;
                result += base.Page.AddCommand(
                    new CmdSetInternalButtonDisabled("btnViewPrev", Disable)
                    );

                return result;
            }
            #region Helper Methods
            /// <summary>
            /// Re-loads the Address part of the Account.
            /// </summary>
            /// <returns></returns>
            private Result ReloadAddress()
            {
                Result result = Result.Success;
                // Precondition: the account component must already be in CompList, since its
                // Address is read below without a null check.
                IAccount iAccount = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);
                

                //Target the Address Applets
                foreach (VisualDelegate vsDelegate in ChildDelegates)
                {
                    // Matching is by substring, so every child delegate whose moniker contains
                    // this text is called. When none match, result stays Success.
                    if (vsDelegate.Moniker.IndexOf("AddressPrimaryReadOnlyApplet") != -1)
                    {
                        // Each matching child receives LoadPrimaryKey with the address key as its
                        // only argument. A failing call is added to result but does not stop the
                        // loop over the remaining children.
                        result += this.CallChildApplet(vsDelegate, "LoadPrimaryKey", new object[] { iAccount.Address.AddressKey });
                    }
                }
                return result;
            }

            /// <summary>
            /// Re-loads the Balance.
            /// </summary>
            /// <returns></returns>
            private Result ReloadBalance()
            {

                Result result = Result.Success;
                IAccount iAccount = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);
                

                //Target the Address Applets
                foreach (VisualDelegate vsDelegate in ChildDelegates)
                {
                    if (vsDelegate.Moniker.IndexOf("AddressPrimaryReadOnlyApplet") != -1)
                    {
                        result += this.CallChildApplet(vsDelegate, "LoadPrimaryKey", new object[] { iAccount.Address.AddressKey });
                    }
                }

                return result;
            }


            /// <summary>
            /// Gets the Account Key
            /// </summary>
            /// <param name="iAccntKey"></param>
            /// <returns></returns>
            private Result GetAccountKey(out int iAccntKey)
            {
                // The out parameter is assigned on both paths, so callers always get a value. A
                // key of 0 comes back together with an Error result when the account is missing,
                // so callers should test IsSuccess rather than the key alone.
                Result result = Result.Success;
                
                IAccount iAccount = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);

                if (iAccount != null)
                {
                    iAccntKey = iAccount.AccountKey;
                }
                else
                {
                    iAccntKey = 0;
                    // Plain assignment is enough here because result still holds the initial
                    // Success.
                    result =new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error,
                            "Account is null in GetAccountKey");
                }
              
                return result;
            }

            /// <summary>
            /// Show Hide Tab Page Controls
            /// </summary>
            /// <param name="sTab"></param>
            /// <returns></returns>
            private Result ShowHideTabPageControls(string sTab)
            {
                // Dispatches on the tab title with case-sensitive string equality. Only the
                // Maintenance and Transactions titles do anything; any other title returns Success
                // without touching controls, and a missing account yields an Error result instead.
                Result result = Result.Success;
                IAccount iAccount = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);
                

                if (iAccount != null)
                {
                    if (result.IsSuccess)
                    {
                        #region "Maintenance"
                        // The Maintenance steps run in a fixed order: the two render helpers
                        // first, then the per-feature template and visibility choices, and last
                        // the closed-account block, which hides many links whatever the earlier
                        // steps chose.
                        if (sTab.Equals(m_MaintenanceTabTtl))
                        {
                            // Both helpers' Results are folded in before the sections guarded by
                            // result.IsSuccess. If either fails, the budget billing eligibility,
                            // tax exempt, suspension and penalty templates further down are left
                            // as they were.
                            result += RenderCheckPaymentOptions();
                            result += RenderDoNotArrangeOptions();

                            // FindControl yields null when the page has no such control, so each
                            // null-checked template is changed only when it exists.
                            TextTemplate ttTransAccnt = (TextTemplate)this.FindControl("ttTransferredToAccount");
                            if (ttTransAccnt != null)
                            {
                                // There are three outcomes. Not eligible gives a blank template.
                                // Eligible with a transferred-to key above 1 selects the {1} slot.
                                // Eligible with a key of 1 or below, such as 0, selects the {0}
                                // slot.
                                if (iAccount.EligibleForTransferred)
                                {
                                    if (iAccount.TransferredTo.AccountKey > 1)
                                    {
                                        ttTransAccnt.Template =  " {1}";
                                    }
                                    else
                                    {
                                        ttTransAccnt.Template = " {0}";
                                    }
                                }
                                else
                                {
                                    // A single space holds no placeholder, so neither text variant
                                    // is shown.
                                    ttTransAccnt.Template = " ";
                                }
                            }

                            TextTemplate ttTransFromAccnt = (TextTemplate)this.FindControl("ttTransferredFromAccount");
                            if (ttTransFromAccnt != null)
                            {
                                // Uses the same key rule as above but with no eligibility check: a
                                // moved-out account key of 2 selects {1}, and a key of 0 or 1
                                // selects {0}.
                                if (iAccount.MovedOutAccount.AccountKey > 1)
                                {
                                    ttTransFromAccnt.Template = " {1}";
                                }
                                else
                                {
                                    ttTransFromAccnt.Template = " {0}";
                                }
                            }

                            // The custom tab link follows the setup's IsVisible flag only when a
                            // setup record exists (key above 1); otherwise it is hidden. The cast
                            // result is used without a null check, so the setup component must be
                            // in CompList.
                            IMAPCustomTabSetup iMapCustomTabSetup = (IMAPCustomTabSetup)CompList.GetByID(m_CompID_MAPCustomTabSetup);
                            if (iMapCustomTabSetup.MAPCustomTabSetupKey > 1)
                            {
                                result += base.ShowControl("ttEditCustomTab", iMapCustomTabSetup.IsVisible);
                            }
                            else
                            {
                                result += base.ShowControl("ttEditCustomTab", false);
                            }

                            // Without the utility billing server license, a fixed list of service,
                            // trade waste, move-out, one-off charge and deposit adjustment links
                            // is hidden outright. With the license, the finer checks in the else
                            // branch decide instead.
                            if (!this.CurrentUser.HasPurchasedServerLicense(UtilityBillingLicense))
                            {
                                result += base.ShowControl("ttBudgetBillingEligibility", false);
                                result += base.ShowControl("ttBudgetBillingSignup", false);
                                result += base.ShowControl("ttAddService", false);
                                result += base.ShowControl("ttViewAllServices", false);
                                result += base.ShowControl("ttAddTradeWaste", false);
                                result += base.ShowControl("ttAddTradeWasteSample", false);
                                result += base.ShowControl("viewAllTradeWastes", false);
                                result += base.ShowControl("ttCreateNewOwnerAccountForThisAddressLink", false);
                                result += base.ShowControl("ttMoveOutAccount", false);
                                result += base.ShowControl("ttAddOneOffCharge", false);
                                result += base.ShowControl("viewOneOffCharges", false);
                                result += base.ShowControl("ttAddDepositAdjustment", false);
                            }
                            else
                            {
                                // These two checks only hide. When a flag is true, the link keeps
                                // whatever visibility it already had.
                                if (!iAccount.ShowTradeWasteLinks)
                                {
                                    result += base.ShowControl("ttAddTradeWaste", false);
                                }

                                if (!iAccount.ShowTradeWasteSamplesLink)
                                {
                                    result += base.ShowControl("ttAddTradeWasteSample", false);
                                }

                                // The move-out link is shown only for an Active account whose
                                // MoveOutStatus is Finished, Deferred or Pending. For example,
                                // Active with Pending shows it, while Active with any other
                                // status, or a non-Active account with Pending, hides it.
                                if (iAccount.Status == AccountStatus.Active)
                                {
                                    if (iAccount.MoveOutStatus == MoveOutStatus.Finished 
                                        || iAccount.MoveOutStatus == MoveOutStatus.Deferred
                                        || iAccount.MoveOutStatus == MoveOutStatus.Pending)
                                    {
                                        result += base.ShowControl("ttMoveOutAccount", true);
                                    }
                                    else
                                    {
                                        result += base.ShowControl("ttMoveOutAccount", false);
                                    }
                                }
                                else
                                {
                                    result += base.ShowControl("ttMoveOutAccount", false);
                                }
                            }


                            // Being preselected for the bill run selects the {1} slot, otherwise
                            // {0}. The send-bills, send-notices and interim-bill templates below
                            // follow this same two-slot pattern on their own flags.
                            TextTemplate ttPreselect = (TextTemplate)this.FindControl("ttPreselect");
                            if (ttPreselect != null)
                            {
                                if (iAccount.IsPreselectedForBillRun)
                                {
                                    ttPreselect.Template = " {1}";
                                }
                                else
                                {
                                    ttPreselect.Template = " {0}";
                                }
                            }

                            TextTemplate ttSendBills = (TextTemplate)this.FindControl("ttSendBills");
                            if (ttSendBills != null)
                            {
                                // The flag is compared to the exact string "Y", so a lowercase "y"
                                // or any other value selects {0}.
                                if (iAccount.DoNotSendBills.Equals("Y"))
                                {
                                    ttSendBills.Template = " {1}";
                                }
                                else
                                {
                                    ttSendBills.Template = " {0}";
                                }
                            }

                            TextTemplate ttSendNotices = (TextTemplate)this.FindControl("ttSendNotices");
                            if (ttSendNotices != null)
                            {
                                if (iAccount.DoNotSendNotices.Equals("Y"))
                                {
                                    ttSendNotices.Template = " {1}";
                                }
                                else
                                {
                                    ttSendNotices.Template = " {0}";
                                }
                            }

                            // Applied only while result is still successful. Disallowed selects
                            // {1}; allowed but not on budget billing selects {0}; already on
                            // budget billing hides the link. Disallowed wins when both flags are
                            // set.
                            TextTemplate ttBudgetBillingEligibility = (TextTemplate)this.FindControl("ttBudgetBillingEligibility");
                            if (result.IsSuccess)
                            {
                                if (iAccount.BudgetBillingDisallowed)
                                {
                                    ttBudgetBillingEligibility.Template = " {1}";
                                }
                                else if (!iAccount.OnBudgetBilling)
                                {
                                    ttBudgetBillingEligibility.Template = " {0}";
                                }
                                else
                                {
                                    ttBudgetBillingEligibility.Visible = false;
                                }
                            }

                            // Budget Billing
                            TextTemplate ttBudgetBilling = (TextTemplate)this.FindControl("ttBudgetBillingSignup");
                            if (ttBudgetBilling != null)
                            {
                                // Unlike most links here, visibility is set from
                                // IsEligibleForBudgetBilling whether it is true or false. The
                                // closed-account block later still hides this link.
                                base.ShowControl("ttBudgetBillingSignup", iAccount.IsEligibleForBudgetBilling);
                            }

                            TextTemplate ttPreselectForInterimBill = (TextTemplate)this.FindControl("ttPreselectForInterimBill");
                            if (ttPreselectForInterimBill != null)
                            {
                                if (iAccount.IsPreselectedForInterimBill)
                                {
                                    ttPreselectForInterimBill.Template = " {1}";
                                }
                                else
                                {
                                    ttPreselectForInterimBill.Template = " {0}";
                                }
                            }

                            TextTemplate ttBankruptcy = (TextTemplate)this.FindControl("ttRecordBankruptcy");
                            if (ttBankruptcy != null)
                            {
                                // The ShowBankruptcy feature switch comes first and hides the link
                                // when off. When on, a bankrupt account selects {1} and needs the
                                // bankruptcy view right, while a non-bankrupt account selects {0}
                                // and needs the record right. Lacking the matching right hides the
                                // link.
                                if (FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.ShowBankruptcy))
                                {
                                    if (iAccount.IsBankrupt)
                                    {
                                        ttBankruptcy.Template = " {1}";
                                        if (!this.CurrentUser.HasAccess(Convert.ToInt32(accid_Bankruptcy_View)))
                                        {
                                            ttBankruptcy.Visible = false;
                                        }
                                    }
                                    else
                                    {
                                        ttBankruptcy.Template = " {0}";
                                        if (!this.CurrentUser.HasAccess(Convert.ToInt32(accid_Bankruptcy_Record)))
                                        {
                                            ttBankruptcy.Visible = false;
                                        }
                                    }
                                }
                                else
                                {
                                    ttBankruptcy.Visible = false;
                                }
                            }

                            TextTemplate ttTaxExempt = (TextTemplate)this.FindControl("ttTaxExempt");
                            // A tax-exempt account selects {1}, otherwise {0}, only while result
                            // is still successful.
                            if (result.IsSuccess)
                            {
                                if (iAccount.IsTaxExempt)
                                {
                                    ttTaxExempt.Template = " {1}";
                                }
                                else
                                {
                                    ttTaxExempt.Template = " {0}";
                                }
                            }

                            TextTemplate ttDirectDebit = (TextTemplate)this.FindControl("ttSignupForDirectDebitLink");
                            // With the DirectDebit switch on, an account on direct debit selects
                            // {1} for users with the update right and {2} for users with only the
                            // view right, and is hidden for users with neither. An account not on
                            // direct debit keeps its existing template, but is hidden when the
                            // user lacks the signup right or the account is flagged
                            // DoNotDirectDebit. With the switch off, the link is hidden in every
                            // case.
                            if (FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.DirectDebit))
                            {
                                if (iAccount.IsAccountOnDirectDebit)
                                {
                                    if (this.CurrentUser.HasAccess(Convert.ToInt32(accid_DirectDebit_Update)))
                                    {
                                        ttDirectDebit.Template = " {1}";
                                    }
                                    else if (this.CurrentUser.HasAccess(Convert.ToInt32(accid_DirectDebit_View)))
                                    {
                                        ttDirectDebit.Template = " {2}";
                                    }
                                    else
                                    {
                                        result += base.ShowControl("ttSignupForDirectDebitLink", false);
                                    }
                                }
                                else if (!this.CurrentUser.HasAccess(Convert.ToInt32(accid_DirectDebit_Signup)) || iAccount.DoNotDirectDebit)
                                {
                                    result += base.ShowControl("ttSignupForDirectDebitLink", false);
                                }
                            }
                            else
                            {
                                result += base.ShowControl("ttSignupForDirectDebitLink", false);
                            }

                            //Show the Add Adjustment Package Link
                            if (!this.CurrentUser.HasAccess(Convert.ToInt32(accid_AdjustmentPackage_Add)) ||
                                !FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.AdjustmentPackage) ||
                                iAccount.Status == AccountStatus.Closed ||
                                iAccount.Status == AccountStatus.Frozen)
                            {
                                result += base.ShowControl("ttAddAdjustmentPackage", false);
                            }

                            //Show the Deposit Links
                            if (!FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.Deposits))
                            {
                                result += base.ShowControl("ttApplyDeposits", false);
                                result += base.ShowControl("ttAddDepositCharge", false);
                                result += base.ShowControl("ttAddDepositAdjustment", false);
                                result += base.ShowControl("ttAddDepositCharge", false);
                                result += base.ShowControl("ttViewDepositCharges", false);
                                result += base.ShowControl("ttViewDepositTransaction", false);
                            }
                            else
                            {
                                
                                if (!iAccount.HasDeposits)
                                {
                                    result += base.ShowControl("ttApplyDeposits", false);
                                }
                            }


                            // The credit transfer, reallocation and refund links are hidden when
                            // the account has no credits.
                            if (!iAccount.HasCredits)
                            {
                                result += base.ShowControl("ttTransferCredit", false);
                                result += base.ShowControl("ttReallocateCredit", false);
                                result += base.ShowControl("ttRefundCredits", false);
                            }

                            //Show the Interim Bill
                            result += base.ShowControl("interimbill", false);
                            if (iAccount.HasPendingItems)
                            {
                                result += base.ShowControl("interimbill", true);
                            }

                            
                            // Suspended from Billing
                            TextTemplate ttSuspended = (TextTemplate)this.FindControl("ttSuspendAccountFromBilling");
                            // Guarded by result.IsSuccess. A suspended account selects {1} and
                            // requires the unsuspend right; an unsuspended one selects {0} and
                            // requires the suspend right. Without the matching right the link is
                            // hidden.
                            if (result.IsSuccess)
                            {
                                if (iAccount.IsSuspended)
                                {
                                    ttSuspended.Template = " {1}";
                                    if (!this.CurrentUser.HasAccess(Convert.ToInt32(accid_SuspendFromBilling_unsuspend)))
                                    {
                                        result += this.ShowControl("ttSuspendAccountFromBilling", false);
                                    }
                                   
                                }
                                else
                                {
                                    ttSuspended.Template = " {0}";
                                    if (!this.CurrentUser.HasAccess(Convert.ToInt32(accid_SuspendFromBilling_Suspend)))
                                    {
                                        result += this.ShowControl("ttSuspendAccountFromBilling", false);
                                    }
                                }
                            }

                            // The bills list is hidden unless the user has the view-all-bills
                            // right.
                            if (!this.CurrentUser.HasAccess(Convert.ToInt32(accid_ViewAllBills)))
                            {
                                result += this.ShowControl("viewBills", false);
                            }

                            // Penatlty exemption 
                            TextTemplate ttPenalty = (TextTemplate)this.FindControl("ttPenalizeAccount");
                            // Exempt accounts select {1}; the penalize link then needs the
                            // exemption set/remove right, and the set-exemption link is always
                            // hidden. Non-exempt accounts select {0}; penalize needs the
                            // assessment create right, and set-exemption needs the set/remove
                            // right.
                            if (result.IsSuccess)
                            {
                                if (iAccount.IsPenaltyExempt)
                                {
                                    ttPenalty.Template = " {1}";
                                    if (!this.CurrentUser.HasAccess(Convert.ToInt32(accid_PenaltyExempt_SetRemove)))
                                    {
                                        result += this.ShowControl("ttPenalizeAccount", false);
                                    }
                                    result += this.ShowControl("ttSetPenaltyExemption", false);
                                }
                                else
                                {
                                    ttPenalty.Template = " {0}";
                                    if (!this.CurrentUser.HasAccess(Convert.ToInt32(accid_PenaltyAssessment_Create)))
                                    {
                                        result += this.ShowControl("ttPenalizeAccount", false);
                                    }
                                    if (!this.CurrentUser.HasAccess(Convert.ToInt32(accid_PenaltyExempt_SetRemove)))
                                    {
                                        result += this.ShowControl("ttSetPenaltyExemption", false);
                                    }
                                }
                            }

                            //collection exempt
                            TextTemplate ttCollections = (TextTemplate)this.FindControl("ttCollectionsExempt");
                            // The collections and lien exemption templates are gated by their
                            // feature switches and hidden when the switch is off. Delinquency
                            // exemption has no switch and always gets a template.
                            if (FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.Collections))
                            {
                                if (iAccount.IsExemptFromCollections)
                                {
                                    ttCollections.Template = " {1}";
                                }
                                else
                                {
                                    ttCollections.Template = " {0}";
                                }
                            }
                            else
                            {
                                ttCollections.Visible = false;
                            }

                            //delinquency exempt
                            TextTemplate ttDelinquency = (TextTemplate)this.FindControl("ttDelinquencyExempt");
                            if (iAccount.IsDelinquencyExempt)
                            {
                                    ttDelinquency.Template = " {1}";
                                }
                                else
                                {
                                    ttDelinquency.Template = " {0}";
                                }

                            //lien exempt
                            TextTemplate ttLien = (TextTemplate)this.FindControl("ttLienExempt");
                            if (FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.Lien))
                            {
                                if (iAccount.IsExemptFromLien)
                                {
                                    ttLien.Template = " {1}";
                                }
                                else
                                {
                                    ttLien.Template = " {0}";
                                }
                            }
                            else
                            {
                                ttLien.Visible = false;
                            }

                            // The payment arrangement creation and history links are hidden when
                            // the PaymentArrangement switch is off.
                            if (!FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.PaymentArrangement))
                            {
                                result += this.ShowControl("ttCreatePaymtArrangmt", false);
                                result += this.ShowControl("ttViewPAHistory", false);
                            }


                            //if Closed Account
                            if ((bool)GetStateValue(SVClosedAccount))
                            {
                                result += base.ShowControl("ttAddService", false);
                                result += base.ShowControl("ttAddTradeWaste", false);
                                result += base.ShowControl("ttAddTradeWasteSample", false);
                                result += base.ShowControl("ttMoveOutAccount", false);
                                result += base.ShowControl("ttPreselect", false);
                                result += base.ShowControl("ttSendBills", false);
                                result += base.ShowControl("ttSendNotices", false);
                                result += base.ShowControl("ttPreselectForInterimBill", false);
                                result += base.ShowControl("ttRecordBankruptcy", false);
                                result += base.ShowControl("ttTaxExempt", false);
                                result += base.ShowControl("ttSignupForDirectDebitLink", false);
                                result += base.ShowControl("ttCancelReBill", false);
                                result += base.ShowControl("ttCreateBillMessage", false);
                                result += base.ShowControl("interimbill", false);
                                result += base.ShowControl("ttSuspendAccountFromBilling", false);
                                result += base.ShowControl("ttProjectPenalty", false);
                                result += base.ShowControl("ttCollectionsExempt", false);
                                result += base.ShowControl("ttDelinquencyExempt", false);
                                result += base.ShowControl("ttLienExempt", false);
                                result += base.ShowControl("ttSetPenaltyExemption", false);
                                result += base.ShowControl("ttPenalizeAccount", false);
                                result += base.ShowControl("ttAddAccountLevelAdjustmentLink", false);
                                
                                

                                result += base.ShowControl("ttAddAdjustmentPackage", false);
                                result += base.ShowControl("ttAddDepositAdjustment", false);
                                result += base.ShowControl("ttAddDepositCharge", false);
                                result += base.ShowControl("ttAddOneOffCharge", false);
                                result += base.ShowControl("ttApplyDeposits", false);
                                result += base.ShowControl("ttReallocateCredit", false);
                                result += base.ShowControl("ttReconcile", false);
                                result += base.ShowControl("ttRefundCredits", false);
                                result += base.ShowControl("ttTransferBalance", false);
                                result += base.ShowControl("ttTransferCredit", false);
                                result += base.ShowControl("ttCreatePaymtArrangmt", false);
                                result += base.ShowControl("ttReceivePaymentLink", false);
                                result += base.ShowControl("ttCreateServiceRequestLink", false);
                                result += base.ShowControl("ttEditCustomTab", false);
                                result += base.ShowControl("ttBudgetBillingSignup", false);
                                result += base.ShowControl("ttBudgetBillingEligibility", false);



                            }
                        }
                        #endregion

                        #region "Transactions"
                        else if (sTab.Equals(m_TransactionsTabTtl))
                        {
                            // On the Transactions tab, the reconcile link is hidden first. It is
                            // shown again only when the account has credits, result is still
                            // successful and the user has the reconcile right.
                            TextTemplate ttTransactionCredit = (TextTemplate)this.FindControl("ttUnappliedCredits");

                            TextTemplate ttReconcileTransactions = (TextTemplate)this.FindControl("ttReconcileTransactions");
                            if (ttReconcileTransactions != null)
                            {
                                result += base.ShowControl("ttReconcileTransactions", false);
                            }
                            // Credits with a successful result select the {0} slot after the
                            // bullet image. No credits, or an earlier failure such as the hide
                            // call above, selects {1}. Both branches need the unapplied credits
                            // template to exist.
                            if (iAccount.HasCredits && result.IsSuccess)
                            {
                                ttTransactionCredit.Template = "{img:BulletImage.gif}{0}";

                                if (this.CurrentUser.HasAccess(Convert.ToInt32(accid_Reconcile)))
                                {
                                    result += base.ShowControl("ttReconcileTransactions", true);
                                }
                            }
                            else
                            {
                                ttTransactionCredit.Template = "{img:BulletImage.gif}{1}";
                            }
                        }
                        #endregion

                       
                    }
                 
                }
                else
                {
                    // A missing account skips all tab work and adds an Error result with the same
                    // code that GetAccountKey uses.
                    result += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error,
                            "Account component is null in ShowHideTabPageControls");
                }
                return result;
            }
            #region Responsible Contacts

            /// <summary>
            /// Builds the responsibility group from a contact collection. It looks up the latest
            /// responsible party effective date for the account, loads the rows for that date and
            /// adds one bulleted text template with a label per row under a single group area. When
            /// no date is found, no table is loaded and nothing is added.
            /// </summary>
            private Result CreateResponsiblePartyGroupArea(IAccountContactCollection p_iAccountContactCollection, int p_iAccountKey, DynamicGUI p_objDynamicGUI)
            {
                Result result = Result.Success;

                if (p_iAccountContactCollection != null)
                {
                    // DateTimeDefault serves as the not-found marker: if the lookup leaves it
                    // unchanged, the data query is skipped.
                    DateTime dtEffectiveDate = NullDefault.DateTimeDefault;
                    result += p_iAccountContactCollection.GetLatestResponsiblePartyEffectiveDate(p_iAccountKey, ref dtEffectiveDate);

                    DataTable dtbResParty = null;

                    if (result.IsSuccess && dtEffectiveDate != NullDefault.DateTimeDefault)
                    {
                        result += p_iAccountContactCollection.GetResponsiblePartyData(p_iAccountKey, dtEffectiveDate, true, true, true, ref dtbResParty);
                    }

                    if (result.IsSuccess && dtbResParty != null)
                    {
                        // The group area is added whenever the table is not null, so a table with
                        // zero rows still produces an empty group.
                        p_objDynamicGUI.AddGroupArea("gaResponsibilityParty", "RESPONSIBILITY", "Billing\\Account Contacts\\32x32_ResponsibleParty.gif");

                        int i = 0;

                        // Columns are read by position, index 1 as a DateTime and index 2 as the
                        // name, so the query's column order must stay the same. A DBNull in index
                        // 1 would make the cast throw.
                        foreach (DataRow drData in dtbResParty.Rows)
                        {
                            // The parent is reset to the group area on each row because SetParent
                            // below moves it into that row's template. The next row's template
                            // must sit beside that template, not inside it.
                            p_objDynamicGUI.SetParent("gaResponsibilityParty");
                            string sText = NullDefault.StringDefault;

                            //drData[1] is EffectiveDate
                            DateTime dtEffDate = (DateTime)drData[1];
                            //drData[2] is ResponsiblerParty
                            string sResName = HttpUtility.HtmlEncode(Converter.CastToString(drData[2]));

                            // Only the name is HTML-encoded; the break and indent are markup. The
                            // counter gives unique IDs, so three rows yield ttResponsibleParty_0
                            // to ttResponsibleParty_2, each with a matching label.
                            sText = string.Concat(sText, sResName, "<BR>&nbsp;&nbsp;&nbsp;&nbsp;Effective ", DisplayDate(dtEffDate));
                            p_objDynamicGUI.AddTextTemplate(string.Concat("ttResponsibleParty_", i.ToString()), "{0}", 400, true, "BulletImage.gif");
                            p_objDynamicGUI.SetParent("ttResponsibleParty_" + i.ToString());
                            p_objDynamicGUI.AddLabel("lblResponsibleParty_" + i.ToString(), sText, string.Empty, true);

                            ++i;
                        }
                    }
                }

                return result;
            }

            /// <summary>
            /// Formats a name string for HTML with line wrapping and always returns Success.
            /// p_sNames must not be null, since its Length is read first. Names up to 30 characters
            /// are encoded unchanged. Longer names containing '&amp;' are rewrapped at the
            /// separators, and longer names without one are cut into fixed-size pieces.
            /// </summary>
            private Result BuildNameString(string p_sNames, out string p_sDisplayNames)
            {
                Result result = Result.Success;
                // Assigned first so the out parameter has a value on every path.
                p_sDisplayNames = NullDefault.StringDefault;
                
                StringBuilder sbDisplayNames = new StringBuilder();
                string sSeperator;
                sSeperator = " & ";
                string sLineBreak;
                sLineBreak = "<br>";

                // The 30-character test uses the raw, unencoded length. Every piece is encoded
                // only after cutting, so no HTML entity is ever split across a break.
                if (p_sNames.Length > 30)
                {
                    StringBuilder sbNames = new StringBuilder();
                    // Splitting on '&' and trimming drops the spaces around each separator; they
                    // are put back as " & " when joining.
                    string[] saSplitNames = p_sNames.Split(new Char[] { '&' });

                    if (saSplitNames.Length > 1)
                    {
                        for (int i = 0; i < saSplitNames.Length; i++)
                        {
                            if (i > 0)
                            {
                                // A new line starts when the current line plus the next trimmed
                                // name and the separator would exceed 36 characters. For names of
                                // 20 and 22 characters, 20 + 22 + 3 = 45, so the first is flushed
                                // with " & ", a <br> and a four-space indent, and the second
                                // starts the next line. Names of 14 and 15 give 32 and stay on one
                                // line.
                                if ((sbNames.Length + (saSplitNames[i].Trim().Length) + sSeperator.Length) > 36)
                                {
                                    sbDisplayNames = sbDisplayNames.Append(HttpUtility.HtmlEncode(sbNames.ToString()));
                                    sbDisplayNames = sbDisplayNames.Append(sSeperator);
                                    sbDisplayNames = sbDisplayNames.Append(sLineBreak);
                                    sbDisplayNames = sbDisplayNames.Append("&nbsp;&nbsp;&nbsp;&nbsp;");

                                    // The length count restarts with the new line, and the indent
                                    // does not count toward the 36-character limit.
                                    sbNames = new StringBuilder();
                                    sbNames = sbNames.Append(saSplitNames[i].Trim());
                                }
                                else
                                {
                                    sbNames = sbNames.Append(sSeperator);
                                    sbNames = sbNames.Append(saSplitNames[i].Trim());
                                }
                            }
                            else
                            {
                                sbNames = sbNames.Append(saSplitNames[i].Trim());
                            }
                        }
                        // The last line is flushed after the loop, because inside the loop lines
                        // are written only when they overflow.
                        sbDisplayNames = sbDisplayNames.Append(HttpUtility.HtmlEncode(sbNames.ToString()));
                    }
                    else
                    {
                        // A single name of 31 or 32 characters is kept whole. Beyond that, it is
                        // cut at fixed positions without regard to word boundaries. A 70-character
                        // name becomes characters 0 to 31, 32 to 59 and 60 to 69 on three lines; a
                        // 45-character name becomes 0 to 31 and 32 to 44.
                        if (p_sNames.Length > 32)
                        {
                            sbDisplayNames.Append(HttpUtility.HtmlEncode(p_sNames.Substring(0, 32)));
                            sbDisplayNames.Append(sLineBreak);
                            if (p_sNames.Length > 60)
                            {
                                sbDisplayNames.Append(HttpUtility.HtmlEncode(p_sNames.Substring(32, 28)));
                                sbDisplayNames.Append(sLineBreak);
                                sbDisplayNames.Append(HttpUtility.HtmlEncode(p_sNames.Substring(60)));
                            }
                            else
                            {
                                sbDisplayNames.Append(HttpUtility.HtmlEncode(p_sNames.Substring(32)));
                            }
                        }
                        else
                        {
                            sbDisplayNames.Append(HttpUtility.HtmlEncode(p_sNames));
                        }
                    }
                }
                else
                {
                    sbDisplayNames = sbDisplayNames.Append(HttpUtility.HtmlEncode(p_sNames));
                }

                p_sDisplayNames = Converter.CastToString(sbDisplayNames);
                return result;
            }

            /// <summary>
            /// Builds the responsible party group under the given contact group area from a newly
            /// created responsible party collection loaded for the account. Nothing is added when
            /// the component cannot be created, the load fails or it returns no parties.
            /// </summary>
            private Result CreateResponsiblePartyGroupArea(GroupArea p_gaAccountContact, int p_iAccountKey, DynamicGUI p_objDynamicGUI)
            {
                Result result = Result.Success;
                IResponsiblePartyCollection iResponsiblePartyCollection = this.NewComponent(m_RESPONSIBLEPARTYSMoniker, CurrentUser) as IResponsiblePartyCollection;

                if (iResponsiblePartyCollection != null)
                {
                    result += iResponsiblePartyCollection.GetResponsiblePartyForAccount(p_iAccountKey);

                    if (result.IsSuccess && iResponsiblePartyCollection.Count > 0)
                    {
                        // The group area is created once before the loop. Each party then gets a
                        // new DynamicGUI over the same contact group area, parented to
                        // gaResponsibleParty.
                        result += this.CreateGroupArea(p_gaAccountContact, "gaResponsibleParty", "RESPONSIBLE PARTY", "Billing\\Account Contacts\\32x32_ResponsibleParty.gif", 1, 0);

                        int i = 0;
                        foreach (IResponsibleParty iResParty in iResponsiblePartyCollection)
                        {
                            p_objDynamicGUI = new DynamicGUI(p_gaAccountContact);
                            p_objDynamicGUI.SetParent("gaResponsibleParty");

                            StringBuilder sbText = new StringBuilder();
                            DateTime dtEffectiveDate = iResParty.EffectiveDate;

                            string sDisplayNames = NullDefault.StringDefault;
                            // The wrapped, encoded names are appended only while result is
                            // successful, but the effective date line is always added, so each
                            // entry has at least its date.
                            result += BuildNameString(iResParty.ResponsibleParty, out sDisplayNames);

                            if (result.IsSuccess)
                            {
                                sbText.Append(sDisplayNames);
                            }
                            sbText.Append("<BR>&nbsp;&nbsp;&nbsp;&nbsp;Effective " + DisplayDate(dtEffectiveDate));

                            // Controls are numbered with i from 0, giving ttResponsibleParty_0 and
                            // lblResponsibleParty_0 for the first party, and each label is
                            // parented to its template.
                            result += p_objDynamicGUI.AddTextTemplate("ttResponsibleParty_" + i.ToString(), "{0}", 400, true, "BulletImage.gif");
                            p_objDynamicGUI.SetParent("ttResponsibleParty_" + i.ToString());
                            result += p_objDynamicGUI.AddLabel("lblResponsibleParty_" + i.ToString(), sbText.ToString(), NullDefault.StringDefault, true);

                            i++;
                        }
                    }
                }
                return result;
            }
            #endregion

            #region Send Bills To

            /// <summary>
            /// Builds the send-bills-to group. Two collections are created from the same moniker:
            /// one is loaded with the account's current recipients and one with its future ones.
            /// The group area is created when either has entries, and current entries are listed
            /// before future ones, with one counter across both.
            /// </summary>
            private Result CreateSendBillsToGroupArea(GroupArea p_gaAccountContact, int p_iAccountKey, DynamicGUI p_objDynamicGUI)
            {
                Result result = Result.Success;
                ISendBillToCollection iSendBillToCollection = this.NewComponent(m_SENDBILLTOSMoniker, CurrentUser) as ISendBillToCollection;
                ISendBillToCollection iSendBillToCollectionFuture = this.NewComponent(m_SENDBILLTOSMoniker, CurrentUser) as ISendBillToCollection;

                // Both components must be created; if either is missing, nothing is added and
                // Success is returned.
                if (iSendBillToCollection != null && iSendBillToCollectionFuture != null)
                {
                    result += iSendBillToCollection.GetSendBillToForAccount(p_iAccountKey);
                    // Both loads run before the success check. The future load still runs after a
                    // failed current load, but a failure in either blocks the whole group.
                    result += iSendBillToCollectionFuture.GetFutureSendBillToForAccount(p_iAccountKey);

                    if (result.IsSuccess)
                    {
                        if (iSendBillToCollection.Count > 0 || iSendBillToCollectionFuture.Count > 0)
                        {
                            result += this.CreateGroupArea(p_gaAccountContact, "gaSendBillsTo", "SEND BILLS TO", "Billing\\Account Contacts\\32x32_SendBillsTo.gif", 1, 1);

                            // The counter is shared by both loops, so IDs continue rather than
                            // restart. Two current entries and one future entry give
                            // ttSendBillsTo_0, _1 and _2, keeping every control ID unique.
                            int i = 0;
                            foreach (ISendBillTo iSendBillTo in iSendBillToCollection)
                            {
                                p_objDynamicGUI = new DynamicGUI(p_gaAccountContact);
                                p_objDynamicGUI.SetParent("gaSendBillsTo");

                                StringBuilder sbText = new StringBuilder();
                                DateTime dtEffectiveDate = iSendBillTo.EffectiveDate;
                                
                                string sDisplayNames = NullDefault.StringDefault;
                                // Recipient lines are wrapped and encoded by BuildNameString,
                                // while address lines are encoded but not wrapped. Each part after
                                // the first is prefixed with m_INSERTSpaces.
                                result += BuildNameString(iSendBillTo.SendToLine1, out sDisplayNames);

                                if (result.IsSuccess)
                                {
                                    sbText.Append(sDisplayNames);
                                }

                                if (iSendBillTo.SendToLine2.Length > 0)
                                {
                                    string sDisplayName2 = NullDefault.StringDefault;
                                    result += BuildNameString(iSendBillTo.SendToLine2, out sDisplayName2);

                                    if (result.IsSuccess)
                                    {
                                        sbText.Append( m_INSERTSpaces + sDisplayName2);
                                    }
                                }
                       
                                sbText.Append( m_INSERTSpaces + HttpUtility.HtmlEncode(iSendBillTo.AddressLine1));
                                if (iSendBillTo.AddressLine2.Length > 0)
                                {
                                    sbText.Append( m_INSERTSpaces + HttpUtility.HtmlEncode(iSendBillTo.AddressLine2));
                                }
                                sbText.Append("<BR>&nbsp;&nbsp;&nbsp;&nbsp;Effective " + DisplayDate(dtEffectiveDate));

                                // Uses m_TxtTemplate_Width rather than the fixed width of 400 used
                                // by the responsible party entries.
                                result += p_objDynamicGUI.AddTextTemplate("ttSendBillsTo_" + i.ToString(), "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                p_objDynamicGUI.SetParent("ttSendBillsTo_" + i.ToString());
                                result += p_objDynamicGUI.AddLabel("lblSendBillsTo_" + i.ToString(), sbText.ToString(), NullDefault.StringDefault, true);

                                i++;
                            }

                            // Uses the same layout as the current-recipient loop, so a change to
                            // the entry format must be made in both loops to keep current and
                            // future entries alike.
                            foreach (ISendBillTo iSendBillTo in iSendBillToCollectionFuture)
                            {
                                p_objDynamicGUI = new DynamicGUI(p_gaAccountContact);
                                p_objDynamicGUI.SetParent("gaSendBillsTo");

                                StringBuilder sbText = new StringBuilder();
                                DateTime dtEffectiveDate = iSendBillTo.EffectiveDate;
                 
                                string sDisplayNames = NullDefault.StringDefault;
                                result += BuildNameString(iSendBillTo.SendToLine1, out sDisplayNames);

                                if (result.IsSuccess)
                                {
                                    sbText.Append(sDisplayNames);
                                }

                                if (iSendBillTo.SendToLine2.Length > 0)
                                {
                                    string sDisplayName2 = NullDefault.StringDefault;
                                    result += BuildNameString(iSendBillTo.SendToLine2, out sDisplayName2);

                                    if (result.IsSuccess)
                                    {
                                        sbText.Append( m_INSERTSpaces + sDisplayName2);
                                    }
                                }

                                sbText.Append( m_INSERTSpaces + HttpUtility.HtmlEncode(iSendBillTo.AddressLine1));
                                if (iSendBillTo.AddressLine2.Length > 0)
                                {
                                    sbText.Append( m_INSERTSpaces + HttpUtility.HtmlEncode(iSendBillTo.AddressLine2));
                                }
                                sbText.Append("<BR>&nbsp;&nbsp;&nbsp;&nbsp;Effective " + DisplayDate(dtEffectiveDate));

                                result += p_objDynamicGUI.AddTextTemplate("ttSendBillsTo_" + i.ToString(), "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
                                p_objDynamicGUI.SetParent("ttSendBillsTo_" + i.ToString());
                                result += p_objDynamicGUI.AddLabel("lblSendBillsTo_" + i.ToString(), sbText.ToString(), NullDefault.StringDefault, true);

                                i++;
                            }
                        }
                    }
                }
                // Returns Success when neither collection has entries, since no step that could
                // fail was attempted.
                return result;
            }
            #endregion
            #endregion
        #endregion

        #endregion "Methods"
	}

}
