/*
 * Handles the save, toggle and popup actions of an account viewer applet. It saves account edits
 * inside an "UpdateAccount" transaction, then locks fields. It switches the profile-values panel
 * between view and edit using a stored flag. Other handlers open child applets for attachments,
 * payment arrangements, surety bonds, trade waste, disputes, bill messages, bankruptcy and
 * refunds. Most handlers fetch the account component from CompList by m_COMPID_AccountView, add
 * each step's Result into one Result, and queue UI changes with Page.AddCommand. Link handlers
 * parse a numeric key from the tail of VContext.SourceID.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using System;
using System.Data;
using System.Web;

namespace Welririx.Billing
{
    /// <summary>
    /// This is the AccountInformationViewerApplet applet class for the Welririx application, which works as a infoViewer Applet in 
    /// AccountApplet_AppletDesigner.
    /// </summary>
	public partial class AccountInformationViewerApplet : InfoViewerApplet
	{
        /// <summary>
        /// Saves the account profile and locks its fields. The steps run in order: validate the
        /// page controls, begin the "UpdateAccount" transaction, update the address, update the
        /// account, then commit or roll back. The disable commands and the caption change are
        /// queued only while result is still successful, so a failed save leaves the fields
        /// editable. An invalid page yields an error Result, and the component is never touched in
        /// that case.
        /// </summary>
        private Result SaveAndDisableProfileAccout()
        {
            Result result = Welririx.Core.Result.Success;

            IAccount accountComponent = (IAccount)CompList.GetByID(m_COMPID_AccountView);

            //validate controls on the applet.
            if (ValidatePageControls())
            {
                //begin transaction
                result = accountComponent.BeginTransaction("UpdateAccount");
                // Any exception thrown inside this block reaches the catch below, so a failing
                // update still ends with RollBackTransaction being called.
                try
                {
                    //If there is a valid address then call update on the account address component.
                    if (accountComponent.Address.AddressKey > 1)
                    {
                        // Address keys of 1 or less skip the address update, so only the account
                        // itself is written in that case.
                        result += accountComponent.Address.Update();
                    }
                    // The account update runs only if the address step succeeded; otherwise
                    // control goes straight to the rollback branch.
                    if (result.IsSuccess)
                    {
                        result += accountComponent.Update();
                    }
                    // Commit uses plain assignment, so after a commit only its own outcome is
                    // kept. Rollback is added with +=, so the earlier errors stay alongside the
                    // rollback outcome.
                    if (result.IsSuccess)
                    {
                        //end the transaction if the component updates are successful.
                        result = accountComponent.CommitTransaction("UpdateAccount");
                    }
                    else
                    {
                        //roll back if other tasks failed.
                        result += accountComponent.RollBackTransaction("UpdateAccount");
                    }

                    // Field locking follows the transaction: if commit or rollback left result
                    // unsuccessful, no disable commands are queued.
                    if (result.IsSuccess)
                    {
                        //Disable the non-editable controls based on profile values.
                        result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebInitiatedDate"), "enabled", false));
                        result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebAccountClass"), "enabled", false));
                        result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebBillingStatus"), "enabled", false));
                        result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebAccountArea"), "enabled", false));
                        result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebBillingStatusDate"), "enabled", false));
                        result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebGroup"), "enabled", false));
                        result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebBillPrintException"), "enabled", false));
                        result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebSubGroup"), "enabled", false));
                        result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebBillingCycle"), "enabled", false));
                        result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebLegacyAccountNumber"), "enabled", false));
                        result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebBussinessType"), "enabled", false));
                        // With the UtilityBillingLicense server license, ebFixedChargedFrequency
                        // is disabled as well.
                        if (CurrentUser.HasPurchasedServerLicense(UtilityBillingLicense))
                        {
                            result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebBillingCycle"), "enabled", false));
                            result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebFixedChargedFrequency"), "enabled", false));
                        }
                    }
                    // The button gets its review caption back only after every disable command
                    // succeeded, so the caption and the locked fields change together.
                    if (result.IsSuccess)
                    {
                        //Change the button title back to 'Review Account'
                        result += Page.AddCommand(new CmdSetActionButtonAttribute("btReviewAccount", false, "Text", "Review Account"));
                    }
                }
                catch (System.Exception error)
                {
                    // Whatever result held is discarded here. It is replaced by an error Result
                    // that carries the exception message and the exception itself, and then the
                    // rollback outcome is added.
                    result = new Result(2432989L, ResultSeverity.Error, error.Message, error);
                    result += accountComponent.RollBackTransaction("UpdateAccount");
                }
            }
            else
            {
                // Validation failure adds an error to the initial Success, and no transaction is
                // started.
                result += new Result(this, 0, ResultSeverity.Error, "Page controls are not valid in SaveAndDisableProfileAccout().");
            }
            return result;
        }
        /// <summary>
        /// Toggles the profile-values panel. The bool stored under m_EnableProfileAccountValues
        /// says whether the fields are currently editable: true means this click saves and locks,
        /// false means it unlocks. The flag flips only when the chosen step succeeds, so a failed
        /// save keeps the panel in edit mode, and the next click tries to save again.
        /// </summary>
        public Result OnClickReviewProfileAccountValues()
        {
            Result result = Result.Success;
            // The unboxing cast needs a bool already stored under this state key; a null state
            // value would throw here.
            bool bEnableProfileAccountValues = (bool)this.GetStateValue(m_EnableProfileAccountValues);
            if (bEnableProfileAccountValues)
            {
                result += this.SaveAndDisableProfileAccoutValues();
                if (result.IsSuccess)
                {
                    this.SaveStateValue(m_EnableProfileAccountValues, false);
                }
            }
            else
            {
                result += this.EnableFieldsProfileAccoutValues();
                if (result.IsSuccess)
                {
                    this.SaveStateValue(m_EnableProfileAccountValues, true);
                }
            }
            return result;
        }

        /// <summary>
        /// Queues enable commands for eight numeric and eight character value fields. It relabels
        /// btReviewAccountValues to 'Save' only if every enable command succeeded. That caption
        /// goes with the true flag that OnClickReviewProfileAccountValues stores after this returns
        /// successfully.
        /// </summary>
        private Result EnableFieldsProfileAccoutValues()
        {
            Result result = Result.Success;
            
            result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum1"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum2"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum3"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum4"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum5"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum6"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum7"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum8"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue1"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue2"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue3"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue4"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue5"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue6"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue7"), "enabled", true));
			result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue8"), "enabled", true));
            
            //Change the button title to 'Save'
            if (result.IsSuccess)
            {
                result += Page.AddCommand(new CmdSetActionButtonAttribute("btReviewAccountValues", false, "Text", "Save"));
            }
           return result;
        }

        /// <summary>
        /// Saves the profile values in the "UpdateAccount" transaction and locks the sixteen value
        /// fields. Unlike SaveAndDisableProfileAccout, it has no address step. Its disable commands
        /// are queued after commit or rollback whatever the outcome, and only the caption change
        /// depends on result. OnClickReviewProfileAccountValues calls it when the edit flag is
        /// true.
        /// </summary>
        public Result SaveAndDisableProfileAccoutValues()
        {
            Result result = Result.Success;
            
            IAccount accountComponent = (IAccount)CompList.GetByID(m_COMPID_AccountView);

            //validate controls on the applet.
            if (ValidatePageControls())
            {
                //begin transaction
                result = accountComponent.BeginTransaction("UpdateAccount");
                try
                {
                    // Commit replaces result, while rollback adds to it, so a failed update keeps
                    // its error next to the rollback outcome.
                    result += accountComponent.Update();

                    if (result.IsSuccess)
                    {
                        //end the transaction if the component updates are successful.
                        result = accountComponent.CommitTransaction("UpdateAccount");
                    }
                    else
                    {
                        //roll back if other tasks failed.
                        result += accountComponent.RollBackTransaction("UpdateAccount");
                    }
                    //Disable the non-editable controls based on profile values.
                    result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum1"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum2"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum3"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum4"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum5"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum6"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum7"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebNum8"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue1"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue2"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue3"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue4"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue5"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue6"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue7"), "enabled", false));
					result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("ebCharValue8"), "enabled", false));

                    // The caption goes back to 'Review Account' only when the save and all sixteen
                    // disable commands succeeded.
                    if (result.IsSuccess)
                    {
                        //Change the button title back to 'Review Account'
                        result += Page.AddCommand(new CmdSetActionButtonAttribute("btReviewAccountValues", false, "Text", "Review Account"));
                    }
                }
                catch (System.Exception error)
                {
                    // As in SaveAndDisableProfileAccout, the exception becomes an error Result
                    // first, and then the rollback outcome is added to it.
                    result = new Result(2432989L, ResultSeverity.Error, error.Message, error);
                    result += accountComponent.RollBackTransaction("UpdateAccount");
                }
            }
            else
            {
                result += new Result(this, 0, ResultSeverity.Error, "Page controls are not valid in SaveAndDisableProfileAccoutValues().");
            }
            return result;
        }

        /// <summary>
        /// Opens the attachment popup for the current account, passing the account key as its
        /// argument and OnPopupClose as its close callback. The four profile change flags are set
        /// to true on every call, whether or not the popup was opened.
        /// </summary>
        public Result OnclickReviewProfileAttachments()
        {
            //capture client side errors
            Result result = Result.Success;

            IAccount accountComponent = (IAccount)CompList.GetByID(m_COMPID_AccountView);

            // Account keys of 1 or less skip the popup, but the flags below are still set.
            if (accountComponent.AccountKey > 1)
            {
                result += CallChildApplet("Welririx.Billing.AttachmentPopupApplet", new Welririx.UI.Web.Events.EventDelegate(
                                        this.OnPopupClose), (object)accountComponent.AccountKey);
            }
            //Refresh the page fields
            this.SaveStateValue(m_ProfileContacts_changed, true);
            this.SaveStateValue(m_ProfileAccount_Changed, true);
            this.SaveStateValue(m_ProfileAccountValues_Changed, true);
            this.SaveStateValue(m_ProfileAttachments_Changed, true);
            return result;
        }

        /// <summary>
        /// Opens the payment arrangement lookup with the account key and null as the close
        /// callback. If the account component is missing, an error Result is added instead.
        /// </summary>
        public Result OnClickViewPaymentArrangementHistory()
        {
            Result result = Result.Success;
            IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);

            if (account != null)
            {
                result += CallChildApplet("Welririx.Billing.PaymentArrangementLookupApplet", null, account.AccountKey);
            }
            else
            {
                //Log error Component is null!
                result += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error,
                    "Account component is null in OnClickCreatePaymentArrangement()");
            }

            return result;
        }

        /// <summary>
        /// Two gates come first: the PaymentArrangements feature switch, then the
        /// accid_CreatePaymtArrangmt access right. A switched-off feature shows
        /// m_MsgId_ActivatePayArngSwitch, and a user without access gets Success with nothing
        /// shown. Accounts off budget billing go straight to the create popup; budget-billing
        /// accounts first ask ILineItemPendingStates what to do for SupportiveInformationRequired.
        /// </summary>
        public Result OnClickCreatePaymentArrangement()
        {
            Result result = Result.Success;

            if (FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.PaymentArrangements))
            {
                if (CurrentUser.HasAccess(accid_CreatePaymtArrangmt))
                {
                    IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);

                    if (account != null)
                    {
                        if (account.OnBudgetBilling)
                        {
                            // BBAction starts at the enum default and is filled by the ref call
                            // below; it is read only if that call succeeded.
                            LineItemPendingStateAction BBAction = default(LineItemPendingStateAction);
                            ILineItemPendingStates LIPendingState = ServerApplication.NewComponent<ILineItemPendingStates>();
                            result += LIPendingState.GetBudgetBillingPendingStateAction(
                                        LineItemPendingStatus.SupportiveInformationRequired, ref BBAction);

                            if (result.IsSuccess)
                            {
                                // Disallow returns an Info Result with the localized
                                // BBToArrangementDisallow text and opens nothing. Confirm shows a
                                // Yes/No box that defaults to No and leaves the next step to
                                // OnConfirmBBtoArrangementWarning. Any other action value takes
                                // the else branch and opens the popup at once.
                                if (BBAction == LineItemPendingStateAction.Disallow)
                                {
                                    return new Result(this, 0, ResultSeverity.Info,
                                             ServerApplication.Strings.LoadLocalString("BBToArrangementDisallow", this));
                                }
                                else if (BBAction == LineItemPendingStateAction.Confirm)
                                {
                                    //Show warning here
                                    result += OpenMessageBox(ServerApplication.Strings.LoadLocalString("BBToArrangementWarning", this),
                                                                CmdShowMessageBox.MessageBoxType.YesNo, OnConfirmBBtoArrangementWarning,
                                                                    CmdShowMessageBox.MessageBoxButton.No);
                                }
                                else //This will be for 'Allow'
                                {
                                    // OnPopupCloseAlwaysRefresh is the close callback both here
                                    // and in the non-budget branch, so the two paths end the same
                                    // way.
                                    result += CallChildApplet("Welririx.Billing.CreatePaymentArrangementApplet", new EventDelegate(
                                                                OnPopupCloseAlwaysRefresh), account.AccountKey);
                                }
                            }
                        }
                        else
                        {
                            result += CallChildApplet("Welririx.Billing.CreatePaymentArrangementApplet", new EventDelegate(
                                                        OnPopupCloseAlwaysRefresh), account.AccountKey);
                        }
                    }
                    else
                    {
                        //Log error Component is null!
                        result += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error,
                            "Account component is null in OnClickCreatePaymentArrangement()");
                    }
                }
            }
            else
            {
                result += DisplayMessage(m_MsgId_ActivatePayArngSwitch);
            }

            return result;
        }

        /// <summary>
        /// Both trade waste launch handlers are gated by CurrentUser.HasAccess(0); when that
        /// returns false they return Success and launch nothing. This one calls LaunchAssetBased,
        /// and OnClickTradeWaste calls LaunchNonAssetBased.
        /// </summary>
        public Result OnClickTradeWasteSamples()
        {
            Result result = Result.Success;

            if (CurrentUser.HasAccess(0))
            {
                result += LaunchAssetBased();
            }

            return result;
        }

        public Result OnClickTradeWaste()
        {
            Result result = Result.Success;
            if (CurrentUser.HasAccess(0))
            {
                result += LaunchNonAssetBased();
            }
            return result;
        }

        /// <summary>
        /// Opens the surety bond manager in add mode: the account key goes in the first argument
        /// and NullDefault.IntDefault fills the bond-key argument. OnEditSuretyBond passes the two
        /// arguments the other way round. Both register OnSuretyBondPopupClose, which reloads the
        /// bonds and refreshes their grid.
        /// </summary>
        public  Result OnSuretyBondAddItem()
		{
			//capture client side errors
			Result result = Result.Success;
			if (CurrentUser.HasAccess(0))
			{
				IAccount accountComponent = (IAccount)CompList.GetByID(m_COMPID_AccountView);
                if (accountComponent != null)
                {
                    result += CallChildApplet(m_MANAGESURETYBONDAPPLETMoniker, new EventDelegate(this.OnSuretyBondPopupClose),
										accountComponent.AccountKey, NullDefault.IntDefault);
				}
                else
                {
                    result += new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Error,
										"Account component is NULL in OnSuretyBondAddItem().");
				}
			}
			return result;
		}

        /// <summary>
        /// The key object is converted with Core.Converter.CastToInt. A null key adds an error
        /// Result instead of opening the popup.
        /// </summary>
        public Result OnEditSuretyBond(object p_objSuretyBondKey)
		{
			//capture client side errors
			Result result = Result.Success;
			if (p_objSuretyBondKey != null)
			{
				int iSuretyBondKey = Core.Converter.CastToInt(p_objSuretyBondKey);
				result += CallChildApplet(m_MANAGESURETYBONDAPPLETMoniker, new EventDelegate(this.OnSuretyBondPopupClose), 
											NullDefault.IntDefault, iSuretyBondKey);
			}
            else
            {
			result += new Result(this, 4L, ResultSeverity.Error, "Could not Find Surety Bond Key in OnEditSuretyBond().");
		}
		return result;
	}

        /// <summary>
        /// Reloads the bonds through LoadSuretyBonds, then refreshes the grid found by
        /// GetControlValueContaining(m_SURETYBONDGrid). The refresh is skipped when loading failed
        /// or when that control value is not a GridState.
        /// </summary>
        public Result OnSuretyBondPopupClose(object p_objKey)
		{
			Result result = Result.Success;
			result += LoadSuretyBonds();
			if (result.IsSuccess)
			{
				GridState uiGridState = this.GetControlValueContaining(m_SURETYBONDGrid) as GridState;
                if (uiGridState != null)
                {
                    result += uiGridState.Refresh(true);
                }
			}
			return result;
		}

        /// <summary>
        /// Creates an ISuretyBondCollection through NewComponent and calls DeleteSuretyBond only
        /// when the 'as' cast gives a non-null component. Otherwise it adds a ComponentIsNull
        /// error.
        /// </summary>
        public Result OnDeleteSuretyBond(object p_objSuretyBondKey)
        {
            Result result = Result.Success;
            ISuretyBondCollection suretyBonds = this.NewComponent(m_SURETYBONDCOLLECTIONMoniker,
                                                                  this.CurrentUser.UserInfo) as ISuretyBondCollection;
            if (suretyBonds != null)
            {
                result += DeleteSuretyBond();
            }
            else
            {
                result += new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Error,
                                        "Null SuretyBonds Object in OnDeleteSuretyBond().");
            }
            return result;
        }

        /// <summary>
        /// Opens the trade waste grid popup for the current account, gated by HasAccess(0) like the
        /// other trade waste handlers.
        /// </summary>
        public Result OnClikViewAllTradeWaste()
        {
            Result result = Result.Success;
            if (CurrentUser.HasAccess(0))
            {
                IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);

                if (account != null)
                {
                    result += CallChildApplet("Welririx.Billing.TradeWasteGridPopupApplet", new EventDelegate(
                                                OnPopupClose), account.AccountKey);
                }
                else
                {
                    //Log error Component is null!
                    result += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error,
                        "Account component is null in OnClickLookupTradeWaste()");
                }
            }
            return result;
        }

        /// <summary>
        /// The clicked label's ID ends with the dispute key, after the 18-character prefix
        /// lblPendingDispute_. For a source ID of xyz_lblPendingDispute_57, the prefix is at index
        /// 4, so Substring(22) yields 57 and the dispute viewer opens with key 57. Keys of 1 or
        /// less open nothing.
        /// </summary>
        public Result OnClickPendingDispute()
        {
            Result result = Result.Success;

            // Get the source string and trim off all the beginning junk, leaving just the key.
            string sourceString = VContext.SourceID; 
            // The prefix must be present in the source ID for the fixed offset to land right after
            // it.
            int nStrPos = sourceString.IndexOf("lblPendingDispute_");
            sourceString = sourceString.Substring(nStrPos + 18);
            int nDisputeKey = Core.Converter.ConvertToInt32(sourceString); 
            if (nDisputeKey > 1)
            {
                //Display the Dispute Viewer
                result += CallChildApplet("Welririx.Billing.DisputeInfoViewerApplet", new EventDelegate(OnPopupClose), nDisputeKey);
            }

            return result;
        }

        /// <summary>
        /// Parses the key the same way, after the 25-character prefix lblPendingDispute_assign_. It
        /// then loads that dispute and opens the employee viewer for its AssignedTo employee. The
        /// viewer opens only when LoadByKey succeeded and found data. A key of 1 or less, or a
        /// failed component creation, leaves result at Success.
        /// </summary>
        public Result OnClickDisputeAssignee()
        {
            Result result = Result.Success;

            // Get the source string and trim off all the beginning junk, leaving just the key.
            string sourceString = VContext.SourceID;
            int nStrPos = sourceString.IndexOf("lblPendingDispute_assign_");
            sourceString = sourceString.Substring(nStrPos + 25);
            int nDisputeKey = Core.Converter.ConvertToInt32(sourceString);
            if (nDisputeKey > 1)
            {
                IDispute Dispute = ServerApplication.NewComponent("Welririx.Billing.Dispute", CurrentUser.UserInfo) as IDispute;
                if (Dispute != null)
                {
                    Dispute.DisputeKey = nDisputeKey;
                    result += Dispute.LoadByKey();

                    // Checking IsNoDataFound keeps AssignedTo from being read on a key that
                    // matched no dispute.
                    if ((result.IsSuccess) && (!result.IsNoDataFound))
                    {
                        //Display the assigned employee
                        result += CallChildApplet("Welririx.Resources.EmployeeViewerApplet", new EventDelegate(OnPopupClose), Dispute.AssignedTo.EmployeeID);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Users with accid_ViewPaymtArrangmt get the arrangement viewer, and others get a message
        /// box built from a localized string. The key is whatever follows the last underscore of
        /// the source ID: for lnkPA_123, LastIndexOf gives 5, Substring(6) gives "123", and the key
        /// is 123. Keys of 1 or less open nothing.
        /// </summary>
        public Result OnClickViewPaymentArrangement()
        {
            Result result = Result.Success;

            if (CurrentUser.HasAccess(accid_ViewPaymtArrangmt))
            {
                // Get the source string and trim off all the beginning junk, leaving just the key.
                string sourceString = VContext.SourceID;
                int strLastIndex = sourceString.LastIndexOf('_');

                sourceString = sourceString.Substring(strLastIndex + 1);
                int pmntArrgmtKey = Core.Converter.CastToInt(sourceString);
                if (pmntArrgmtKey > 1)
                {
                    result += CallChildApplet("Welririx.Billing.PaymentArrangementInfoViewerApplet",
                                    new EventDelegate(OnPopupCloseAlwaysRefresh), pmntArrgmtKey);
                }
            }
            else
            {
                string msgNoAccPAKey = "NoAccessPA";
                // msgNoAccPAKey is passed by ref and then shown, so the box displays whatever
                // LoadLocalString leaves in it.
                result += LoadLocalString(ref msgNoAccPAKey, "PaymentArrangementNoAccess");
                result += OpenMessageBox(msgNoAccPAKey);
            }
            return result;
        }

        /// <summary>
        /// Opens the cancel and rebill popup for the current account. A missing account component
        /// yields Success with no popup.
        /// </summary>
        public Result OnClickCancelRebill()
        {
            Result result = Result.Success;

            IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);

            if (account != null)
            {
                result += CallChildApplet("Welririx.Billing.CancelReBillPopupApplet", new EventDelegate(
                                            OnPopupClose), account.AccountKey);
            }
            return result;
        }

        /// <summary>
        /// Opens the bill message popup with the account key and a constant 1 as its second
        /// argument. OnClickBillMessageEdit opens the same popup with a parsed message key in that
        /// place.
        /// </summary>
        public Result OnClickCreateBillMessage()
        {
            Result result = Result.Success;

            IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);

            if (account != null)
            {
                result += CallChildApplet("Welririx.Billing.MessagePopupApplet", new EventDelegate(
                                            OnPopupClose), account.AccountKey, 1);
            }
            return result;
        }

        /// <summary>
        /// The message key follows the 23-character prefix lblPendBillMessageLink_. For
        /// lblPendBillMessageLink_40, the prefix is at index 0, so Substring(23) gives 40. The key
        /// is parsed before the account check, and the popup opens only if the account component
        /// exists.
        /// </summary>
        public Result OnClickBillMessageEdit()
        {
            Result result = Result.Success;

            IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);

            string LinkSourceString = VContext.SourceID;
            int lastIndex = LinkSourceString.IndexOf("lblPendBillMessageLink_");
            string LinkKey = LinkSourceString.Substring(lastIndex + 23);
            int billMessageKey = Core.Converter.CastToInt(LinkKey);

            if (account != null)
            {
                result += CallChildApplet("Welririx.Billing.MessagePopupApplet", new EventDelegate(
                                            OnPopupClose), account.AccountKey, billMessageKey);
            }
            return result;
        }

        /// <summary>
        /// For an account not yet bankrupt, this runs the same budget-billing check as payment
        /// arrangements, here for BankruptExemption. That check decides between refusing with
        /// BBToBankruptcyDisallow, a Yes/No warning handled by OnConfirmBBtoBankruptcyWarning, or
        /// opening the bankruptcy popup. For an account already bankrupt, the bankruptcy viewer
        /// opens instead.
        /// </summary>
        public Result OnClickRecordBankruptcy()
        {
            Result result = Result.Success;

            IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);

            if (account != null)
            {
                if (!account.IsBankrupt)
                {
                    if (account.OnBudgetBilling)
                    {
                        LineItemPendingStateAction BBAction = default(LineItemPendingStateAction);
                        ILineItemPendingStates LIPendingState = ServerApplication.NewComponent<ILineItemPendingStates>();
                        result += LIPendingState.GetBudgetBillingPendingStateAction(
                                    LineItemPendingStatus.BankruptExemption, ref BBAction);

                        if (result.IsSuccess)
                        {
                            if (BBAction == LineItemPendingStateAction.Disallow)
                            {
                                return new Result(this, 0, ResultSeverity.Info,
                                                ServerApplication.Strings.LoadLocalString("BBToBankruptcyDisallow", this));
                            }
                            else if (BBAction == LineItemPendingStateAction.Confirm)
                            {
                                //Show warning here
                                result += OpenMessageBox(ServerApplication.Strings.LoadLocalString("BBToBankruptcyWarning", this),
                                                            CmdShowMessageBox.MessageBoxType.YesNo, OnConfirmBBtoBankruptcyWarning,
                                                            CmdShowMessageBox.MessageBoxButton.No);
                            }
                            else //This will be for 'Allow'
                            {
                                result += CallChildApplet("Welririx.Billing.BankruptcyPopupApplet",
                                                                new EventDelegate(this.OnPopupClose), account.AccountKey);
                            }
                        }
                    }
                    else
                    {
                        result += CallChildApplet("Welririx.Billing.BankruptcyPopupApplet",
                                                    new EventDelegate(this.OnPopupClose), account.AccountKey);
                    }
                }
                else
                {
                    // Bankruptcies for this account are ordered by BankruptcyKey descending, so
                    // index 0 holds the one with the highest key. Load runs only if the ordering
                    // was accepted. The viewer opens only when the load found data, which keeps
                    // bankruptcies[0] from being read on an empty result.
                    IBankruptcyCollection bankruptcies = ServerApplication.NewComponent("Welririx.Billing.BankruptcyCollection",
                                                                                        this.CurrentUser.UserInfo) as IBankruptcyCollection;
                    if (bankruptcies != null)
                    {
                        bankruptcies.Account = account.AccountKey;
                        result += bankruptcies.SetOrderBy("BankruptcyKey", Welririx.Core.Data.OrderByDirection.Descending);
                        if (result.IsSuccess)
                        {
                            result += bankruptcies.Load();
                        }

                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            result += CallChildApplet("Welririx.Billing.BankruptcyInfoViewerApplet",
                                                    new EventDelegate(this.OnPopupClose), ((IBankruptcy)bankruptcies[0]).BankruptcyKey);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Refunds are offered only when the account has credits or deposits; with neither, Success
        /// is returned and nothing is shown. A deposits-only account must hold unapplied deposits
        /// with a non-zero total. Otherwise the RefundDepositChargeNotFullyPaid message is shown
        /// and the method returns early. Past that check, users with accid_Refund get the refund
        /// popup, and others get the no-access message.
        /// </summary>
        public Result OnClickRefundCredits()
        {
            Result result = Result.Success;

            string msgKey = NullDefault.StringDefault;

            IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);

            if (account.HasCredits || account.HasDeposits)
            {
                if (!account.HasCredits)
                {
                    DataTable unappliedDeposits;

                    // This is an assignment, not +=, so result now holds only this call's outcome.
                    // If the call fails, the deposit checks are skipped and the access step still
                    // runs.
                    result = account.GetAccountUnappliedDepositsDetails(out unappliedDeposits);

                    if (result.IsSuccess)
                    {
                        // With an empty filter, DataTable.Compute sums TransactionAmount over
                        // every row. Over zero rows it returns DBNull, which is why the row count
                        // is tested first. For deposits of 50 and -50 the sum is 0, so the refund
                        // is refused.
                        Object depositBalance = unappliedDeposits.Compute("Sum( TransactionAmount )", "");

                        if (((unappliedDeposits.Rows.Count == 0)) ||
                            ((depositBalance != null) && (Converter.CastToDouble(depositBalance) == 0)))
                        {
                            result += LoadLocalString(ref msgKey, "RefundDepositChargeNotFullyPaid");
                            result += OpenMessageBox(msgKey);
                            return result;
                        }
                    }
                }

                if (CurrentUser.HasAccess(accid_Refund))
                {
                    result += CallChildApplet("Welririx.Billing.ManageRefundCreditsApplet", new EventDelegate(OnPopupCloseAlwaysRefresh), account.AccountKey);
                }
                else
                {
                    // msgKey is passed by ref, and DisplayMessage shows it with m_MsgId_NoAccRight
                    // only if the load succeeded.
                    result += LoadLocalString(ref msgKey, "RefundCredits");
                    if (result.IsSuccess)
                    {
                        result += DisplayMessage(m_MsgId_NoAccRight, msgKey);
                    }
                }
            }
            return result;

        }
	}
}
