/*
 * Handles the viewer's events that change account flags, ask for confirmation, or open child
 * applets for the viewed account. Most handlers fetch the account from CompList by
 * m_COMPID_AccountView, check a user right where one applies, then change the account or call
 * CallChildApplet, and refresh the viewer or tab once the change succeeds. Confirmed actions take
 * two steps: an OnClick method opens a Yes/No box and registers an OnConfirm method as its
 * callback, which acts only on "Yes". The Render and Add methods turn the arrangement and
 * check-payment flags into templates, visibility and status text.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.SessionState;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Welririx.Core.Business;
using Welririx.Core.Prefs;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Converter = Welririx.Core.Converter;
using NullDefault = Welririx.Core.Business.NullDefault;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	public partial class AccountInformationViewerApplet : Welririx.UI.Web.InfoViewerApplet
	{
		#region Event Handlers

		#region Confirmation Handlers

		/// <summary>
		/// Callback of a Yes/No warning box. Element 0 is the pressed button's text, and only an
		/// exact, case-sensitive "Yes" opens the payment arrangement applet for the viewed account.
		/// Any other answer returns Success without doing anything.
		/// </summary>
		public Result OnConfirmBBtoArrangementWarning(params object[] p_objInput)
		{
			Result result = Result.Success;

			if (p_objInput[0] != null && Converter.CastToString(p_objInput[0]).Equals("Yes"))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

				// OnPopupCloseAlwaysRefresh is the close callback here, unlike the bankruptcy
				// popup below, which closes through OnPopupClose.
				result += CallChildApplet(
							"Welririx.Billing.CreatePaymentArrangementApplet",
							new EventDelegate(OnPopupCloseAlwaysRefresh),
							m_Account.AccountKey);
			}

			return result;
		}

		/// <summary>
		/// Callback of the bankruptcy warning box. On an exact "Yes" it opens the bankruptcy popup
		/// for the viewed account; any other answer leaves the account untouched.
		/// </summary>
		public Result OnConfirmBBtoBankruptcyWarning(params object[] p_objInput)
		{
			Result result = Result.Success;

			if (p_objInput[0] != null && Converter.CastToString(p_objInput[0]).Equals("Yes"))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

				result += CallChildApplet(
							"Welririx.Billing.BankruptcyPopupApplet",
							new EventDelegate(OnPopupClose),
							m_Account.AccountKey);
			}

			return result;
		}

		/// <summary>
		/// Confirmation callback registered by OnClickPenaltyExemption. On "Yes" it removes the
		/// exemption by resetting its code to the empty default, saves the account, and reloads the
		/// whole tab only when the save succeeded.
		/// </summary>
		public Result OnConfirmPenaltyExemption(params object[] p_objInput)
		{
			Result result = Result.Success;

			if (p_objInput[0] != null && Converter.CastToString(p_objInput[0]).Equals("Yes"))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

				// Blanking the code is what removes the exemption: OnClickPenaltyExemption treats
				// a code that trims to empty as no exemption.
				m_Account.PenaltyExemption.Code = NullDefault.StringDefault;
				result += m_Account.Update();

				if (result.IsSuccess)
				{
					result += RefreshTab();
				}
			}

			return result;
		}

		/// <summary>
		/// Works as a toggle with the exemption code as its state. A code that is non-empty after
		/// trimming leads to a removal confirmation; a blank or whitespace-only code opens the
		/// applet that sets a new exemption.
		/// </summary>
		public Result OnClickPenaltyExemption()
		{
			Result result = Result.Success;

			string m_strText = NullDefault.StringDefault;

			// Get the component.
			IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

			if (m_Account.PenaltyExemption.Code.Trim().Length > 0)
			{
				// The confirmation text comes from a localized string; if loading it fails, no box
				// is shown and the failure is returned.
				result += LoadLocalString(ref m_strText, "ConfirmPenaltyExemptionRemoval");		

				if (result.IsSuccess)
				{
					result += OpenMessageBox(
						m_strText,
						CmdShowMessageBox.MessageBoxType.YesNo,
						"Confirm Penalty Exemption Removal",
						null,
						400,
						150,
						false,
						new EventDelegate(OnConfirmPenaltyExemption),
						CmdShowMessageBox.MessageBoxButton.No);
				}
			}
			else 
			{
				result += CallChildApplet(
							"Welririx.Billing.PenaltyExemptApplet",
							new EventDelegate(OnPopupClose),
							m_Account.AccountKey);
			}

			return result;
		}

		/// <summary>
		/// Confirmation callback registered by OnClickReconcileAccount. Each later step runs only
		/// while the accumulated result is still a success.
		/// </summary>
		public Result OnConfirmReconcileAccount(params object[] p_objInput)
		{
			Result result = Result.Success;

			if (p_objInput[0] != null && Converter.CastToString(p_objInput[0]).Equals("Yes"))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

				// The reconcile is dated with the current local time.
				result += m_Account.ReconcileAccountByDefault(DateTime.Now);

				// The credit flag is cleared only when reconciling left the account with no
				// credits. The account is reloaded first so that the flag call works on the
				// freshly loaded account.
				if (result.IsSuccess && !m_Account.HasCredits)
				{
					result += m_Account.Load();
					result += m_Account.TurnCreditFlagOff();					
				}

				if (result.IsSuccess)
				{
					result += RefreshAccountInformationViewer(null);
				}
			}

			return result;
		}

		/// <summary>
		/// Requires the reconcile right. With it, a Yes/No box is shown with No as the default
		/// button and OnConfirmReconcileAccount as its callback; without it, the no-access message
		/// is shown using the localized "Reconcile" text.
		/// </summary>
		public Result OnClickReconcileAccount()
		{
			Result result = Result.Success;
			
			string m_strText = NullDefault.StringDefault;

			if (this.CurrentUser.HasAccess(accid_Reconcile))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);
			
				m_strText = LoadLocalString("ConfirmReconcileAccount");

				if (result.IsSuccess)
				{
					result += OpenMessageBox(
						m_strText,
						CmdShowMessageBox.MessageBoxType.YesNo,
						"Reconcile",
						null,
						400,
						150,
						false,
						new EventDelegate(OnConfirmReconcileAccount),
						CmdShowMessageBox.MessageBoxButton.No);
				}
			}
			else
			{
				m_strText = LoadLocalString("Reconcile");
				if (result.IsSuccess)
				{
					result += DisplayMessage(m_MsgId_NoAccRight, m_strText);
				}
			}
			
			return result;
		}

		#endregion

		#region Call Applets

		/// <summary>
		/// Uses an as-cast, so if the component is missing or is not an IAccount, nothing opens and
		/// Success is returned.
		/// </summary>
		public Result OnClickGenerateInterimBill()
		{
			Result result = Result.Success;
			
			IAccount m_Account = this.CompList.GetByID(m_COMPID_AccountView) as IAccount;		

			if (m_Account != null)
			{
				result += CallChildApplet("Welririx.Billing.CreateBillRunApplet",
											new EventDelegate(OnPopupClose),
											m_Account.AccountKey);
			}

			return result;
		}

		/// <summary>
		/// The account's own toggle method changes the flag; the viewer is refreshed only after
		/// that call succeeds.
		/// </summary>
		public Result OnClickTogglePreselectInterimFlag()
		{
			Result result = Result.Success;
			
			// Get the component.
			IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

			result += m_Account.TogglePreselectedForInterimBillFlag();

			if (result.IsSuccess)
			{
				result += RefreshAccountInformationViewer(null);
			}

			return result;
		}

		public Result OnClickTogglePreselectFlag()
		{
			Result result = Result.Success;
			
			// Get the component.
			IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

			result += m_Account.TogglePreselectedForBillRunFlag();

			if (result.IsSuccess)
			{
				result += RefreshAccountInformationViewer(null);
			}

			return result;
		}

		public Result OnClickToggleSendBillsFlag()
		{
			Result result = Result.Success;
			
			// Get the component.
			IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

			result += m_Account.ToggleDoNotSendBillsFlag();

			if (result.IsSuccess)
			{
				result += RefreshAccountInformationViewer(null);
			}

			return result;
		}

		public Result OnClickToggleSendNoticesFlag()
		{
			Result result = Result.Success;
			
			// Get the component.
			IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

			result += m_Account.ToggleDoNotSendNoticesFlag();

			if (result.IsSuccess)
			{
				result += RefreshAccountInformationViewer(null);
			}

			return result;
		}

		/// <summary>
		/// The three ConsGraph handlers differ only in the unit stored. Each writes it to the user
		/// preference under "Billing", "MAP", "ConsGraph" and then refreshes the viewer so the
		/// consumption graph is drawn with that unit.
		/// </summary>
		public Result OnClickConsGraphSetupMonth()
		{
			Result result = Result.Success;

			this.CurrentUser.Preferences.Set(m_UNIT_Month, "Billing", "MAP", "ConsGraph");

			result += RefreshAccountInformationViewer(null);

			return result;	
		}

		public Result OnClickConsGraphSetupQuarter()
		{
			Result result = Result.Success;

			this.CurrentUser.Preferences.Set(m_UNIT_Quarter, "Billing", "MAP", "ConsGraph");

			result += RefreshAccountInformationViewer(null);

			return result;	
		}

		public Result OnClickConsGraphSetupTrimester()
		{
			Result result = Result.Success;

			this.CurrentUser.Preferences.Set(m_UNIT_Trimester, "Billing", "MAP", "ConsGraph");

			result += RefreshAccountInformationViewer(null);

			return result;	
		}

		/// <summary>
		/// The clicked control's ID carries the work order key after the prefix.
		/// </summary>
		public Result OnClickWO()
		{
			Result result = Result.Success;

			string m_ScrString = VContext.SourceID;
			int iPos = m_ScrString.IndexOf("lblPendWO_");
			// 10 is the length of "lblPendWO_". For a source ID of "lblPendWO_1234", IndexOf
			// returns 0 and Substring(10) yields "1234".
			string requestKey= m_ScrString.Substring(iPos+10);

			int requestkeyVal = Converter.CastToInt(requestKey);

			// Only keys above 1 open the viewer; a key of 0 or 1 returns Success without opening
			// anything.
			if (requestkeyVal > 1)
			{
				result += CallChildApplet("Welririx.WorkManagement.WorkOrderViewerApplet", 
											new EventDelegate(OnPopupClose), 
											requestkeyVal);
			}

			return result;
		}

		/// <summary>
		/// Takes the bankruptcy key directly instead of parsing it from the source control ID. A
		/// null argument or a key of 1 or less does nothing.
		/// </summary>
		public Result OnClickBankruptcyNumber(object objBankruptcyKey)
		{
			Result result = Result.Success;

			if (objBankruptcyKey != null)
			{
				int bankruptcyKey = Converter.CastToInt(objBankruptcyKey);

				if (bankruptcyKey > 1)
				{
					this.CallChildApplet("Welririx.Billing.BankruptcyInfoViewerApplet", 
											new EventDelegate(OnPopupCloseAlwaysRefresh), 
											bankruptcyKey);
				}
			}

			return result;
		}

		public Result OnClickBankruptcy()
		{
			Result result = Result.Success;

			string m_ScrString = VContext.SourceID;
			int iPos = m_ScrString.IndexOf("lblBankruptcy_");
			// 14 is the length of "lblBankruptcy_", so for "lblBankruptcy_57" the key text is
			// "57".
			string requestKey= m_ScrString.Substring(iPos+14);

			int requestkeyVal = Converter.CastToInt(requestKey);

			if (requestkeyVal > 1)
			{
				result += CallChildApplet("Welririx.Billing.BankruptcyInfoViewerApplet", 
											new EventDelegate(OnPopupClose), 
											requestkeyVal);
			}

			return result;
		}

		public Result OnClickCompletedWO()
		{
			Result result = Result.Success;

			string m_ScrString = VContext.SourceID;
			int iPos = m_ScrString.IndexOf("lblCompletedWorkOrder_");
			// 22 is the length of "lblCompletedWorkOrder_", so for "lblCompletedWorkOrder_900" the
			// key text is "900".
			string requestKey= m_ScrString.Substring(iPos+22);

			int requestkeyVal = Converter.CastToInt(requestKey);

			if (requestkeyVal > 1)
			{
				result += CallChildApplet("Welririx.WorkManagement.WorkOrderViewerApplet", 
											new EventDelegate(OnPopupClose), 
											requestkeyVal);
			}

			return result;
		}

		/// <summary>
		/// Removing an exemption happens in place, while setting one goes through
		/// SetDelinquencyExemptApplet. Without the delinquency-run create right, nothing happens
		/// and Success is returned, with no message shown.
		/// </summary>
		public Result OnClickToggleDelinquencyExemptState()
		{
			Result result = Result.Success;

			if (this.CurrentUser.HasAccess(accid_DelinquencyRun_Create))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

				if (m_Account.IsDelinquencyExempt)
				{
					// Both the flag and the exemption details are cleared before the single Update
					// that saves them.
					m_Account.IsDelinquencyExempt = false;
					m_Account.DelinquencyExempt = null;

					result += m_Account.Update();

					if (result.IsSuccess)
					{
						result += RefreshAccountInformationViewer(null);
					}
				}
				else
				{
					result += CallChildApplet("Welririx.Billing.SetDelinquencyExemptApplet", 
												new EventDelegate(OnPopupClose), 
												m_Account.AccountKey);
				}
			}

			return result;
		}

		/// <summary>
		/// Flips IsExemptFromCollections and saves it. This handler and the lien toggle below are
		/// both gated by the collections-run right and stay silent when the user lacks it.
		/// </summary>
		public Result OnClickToggleCollectionsExemptState()
		{
			Result result = Result.Success;

			if (this.CurrentUser.HasAccess(accid_CollectionsRun))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

				if (m_Account.IsExemptFromCollections)
				{
					m_Account.IsExemptFromCollections = false;
				}
				else
				{
					m_Account.IsExemptFromCollections = true;
				}

				result += m_Account.Update();

				if (result.IsSuccess)
				{
					result += RefreshAccountInformationViewer(null);
				}
			}

			return result;
		}

		public Result OnClickToggleLienExemptState()
		{
			Result result = Result.Success;

			if (this.CurrentUser.HasAccess(accid_CollectionsRun))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

				if (m_Account.IsExemptFromLien)
				{
					m_Account.IsExemptFromLien = false;
				}
				else
				{
					m_Account.IsExemptFromLien = true;
				}

				result += m_Account.Update();

				if (result.IsSuccess)
				{
					result += RefreshAccountInformationViewer(null);
				}
			}

			return result;
		}

		public Result OnClickToggleTaxExemptState()
		{
			Result result = Result.Success;
			
			// Get the component.
			IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);
			
			result += m_Account.ToggleTaxExemptState();

			if (result.IsSuccess)
			{
				result += RefreshAccountInformationViewer(null);
			}

			return result;
		}

		/// <summary>
		/// Before a payment can be received, the account is reloaded and its alerts are checked.
		/// Accounts with a key of 1 or less are skipped and Success is returned.
		/// </summary>
		public Result OnClickReceivePayment()
		{
			Result result = Result.Success;

			if (this.CurrentUser.HasAccess(accid_Payment_Receive))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

				if (m_Account.AccountKey > 1)
				{
					result += m_Account.LoadByKey();
					result += m_Account.ValidateAPAYAlertOnAccount();
					if (result.IsSuccess)
					{		
						// On success, plain assignment replaces the accumulated result with the
						// child applet's result.
						result = this.CallChildApplet("Welririx.Billing.ReceivePaymentApplet", 
							new EventDelegate(OnPopupClose),
							m_Account.AccountKey);
					}
					else if (result.Code == 4425962L)
					{
						result = this.OpenMessageBox(result.Description,
											 CmdShowMessageBox.MessageBoxType.OK,
											Strings.LoadLocalString("AlertCaption", m_Account),
											null,
											500, 150,
											false,
											null,
											CmdShowMessageBox.MessageBoxButton.OK);
					}
					else if (result.Code == 4425963L)
					{
						result = this.OpenMessageBox(result.Description,
						CmdShowMessageBox.MessageBoxType.OKCancel,
						Strings.LoadLocalString("AlertCaption", m_Account),
						null,
						500, 150,
						false,
						new EventDelegate(OnAlertConfirm),
						CmdShowMessageBox.MessageBoxButton.Cancel);
					}			
				}							
			}
			else
			{
				result += DisplayMessage(m_MsgId_NoAccRight, "Receiving Payment");
			}

			return result;
		}

		/// <summary>
		/// Callback of the OK/Cancel alert box. The button text is upper-cased before the
		/// comparison, so any casing of "ok" proceeds to the payment applet, and a null array does
		/// nothing.
		/// </summary>
		public Result OnAlertConfirm(params object[] objButtonClick)
		{
			Result result = Result.Success;

			if (objButtonClick != null && Converter.CastToString(objButtonClick[0]).ToUpper().Equals("OK"))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);
				
				if (m_Account.AccountKey > 1)
				{
					result += CallChildApplet("Welririx.Billing.ReceivePaymentApplet", 
						new EventDelegate(OnPopupClose),
						m_Account.AccountKey);
				}
			}

			return result;
		}

		/// <summary>
		/// Follows the same pattern as the Add handlers below: an access check, then a null check
		/// on the component, which turns a missing account into an Error result with the
		/// ComponentIsNullFromCompList code.
		/// </summary>
		public Result OnClickMoveOutAccount()
		{
			Result result = Result.Success;

			if (this.CurrentUser.HasAccess(accid_MoveOut_Initiate))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);
		
				if (m_Account != null)
				{
					result += CallChildApplet("Welririx.Billing.ManageMoveOutAccountApplet",
												new EventDelegate(OnPopupClose), 
												m_Account.AccountKey);
				}
				else
				{
					result += new Result(this, CustomCodes.ComponentIsNullFromCompList, 
												ResultSeverity.Error, 
												"Account component is null in OnClickMoveOutAccount()");
				}
			}
			else
			{
				result += DisplayMessage(m_MsgId_NoAccRight, "Adding Alert");
			}

			return result;
		}

		public Result OnClickAddAlert()
		{
			Result result = Result.Success;

			if (this.CurrentUser.HasAccess(accid_Alert_Add))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);
		
				if (m_Account != null)
				{
					result += CallChildApplet("Welririx.Billing.AddAlertApplet",
												new EventDelegate(OnPopupClose), 
												m_Account.AccountKey);
				}
				else
				{
					result += new Result(this, CustomCodes.ComponentIsNullFromCompList, 
												ResultSeverity.Error, 
												"Account component is null in OnClickAddAlert()");
				}
			}
			else
			{
				result += DisplayMessage(m_MsgId_NoAccRight, "Adding Alert");
			}

			return result;
		}

		public Result OnClickAddLog()
		{
			Result result = Result.Success;

			if (this.CurrentUser.HasAccess(accid_Log_Add))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);
		
				if (m_Account != null)
				{
					result += CallChildApplet("Welririx.Billing.LogAddApplet",
												new EventDelegate(OnPopupClose), 
												m_Account.AccountKey);
				}
				else
				{
					result += new Result(this, CustomCodes.ComponentIsNullFromCompList, 
												ResultSeverity.Error, 
												"Account component is null in OnClickLogAdd()");
				}
			}
			else
			{
				result += DisplayMessage(m_MsgId_NoAccRight, "Adding Log");
			}

			return result;
		}

		/// <summary>
		/// Clears IsAcceptChecks and leaves IsAllowCheckOverrides unchanged. That remaining value
		/// then decides whether the status text says checks need supervisor approval or are not
		/// accepted at all.
		/// </summary>
		public Result OnClickDoNotAcceptCheck()
		{
			Result result = Result.Success;

			if( CurrentUser.HasAccess( m_ACCID_ToggleAcceptChecks ) )
			{
				// Pull in component
				IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
		
				if (oAccount != null)
				{
					// Toggle check flag
					oAccount.IsAcceptChecks = false;

					// Refresh runs whether or not Update succeeded, and both results are combined
					// into the returned value.
					result	+= oAccount.Update();

					// Finally, refresh info tab
					result	+= RefreshAccountInformationViewer(null);
				}
				else
				{
					result	+= new Result( this, CustomCodes.ComponentIsNullFromCompList, 
													ResultSeverity.Error, 
													"Account component is null in OnClickDoNotAcceptCheck()" );
				}
			}
			else
			{
				result += DisplayMessage( m_MsgId_NoAccRight, "Restricting Check Payments." );
			}

			return result;
		}

		/// <summary>
		/// Ignores its arguments and always returns Success.
		/// </summary>
		public Result mycallback(params object[] args)
		{
			return Result.Success;
		}

		/// <summary>
		/// Sets DoNotArrange with no access check, unlike the check handlers.
		/// RenderDoNotArrangeOptions then hides the create-arrangement control.
		/// </summary>
		public Result OnClickDoNotAllowArrangements()
		{
			Result result = Result.Success;

			// Pull in component
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
		
			if (oAccount != null)
			{
				oAccount.DoNotArrange = true;

				result	+= oAccount.Update();

				// Finally, refresh info tab
				result	+= RefreshAccountInformationViewer(null);
			}
			else
			{
				result	+= new Result( this, CustomCodes.ComponentIsNullFromCompList, 
												ResultSeverity.Error, 
												"Account component is null in OnClickAcceptCheck()" );
			}

			return result;
		}

		public Result OnClickAllowArrangements()
		{
			Result result = Result.Success;

			// Pull in component
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
		
			if (oAccount != null)
			{
				oAccount.DoNotArrange = false;

				result	+= oAccount.Update();

				// Finally, refresh info tab
				result	+= RefreshAccountInformationViewer(null);
			}
			else
			{
				result	+= new Result( this, CustomCodes.ComponentIsNullFromCompList, 
												ResultSeverity.Error, 
												"Account component is null in OnClickAcceptCheck()" );
			}

			return result;
		}

		/// <summary>
		/// Turns check acceptance back on and also sets overrides to allowed. So if checks are
		/// later refused again, the account starts in the supervisor-approval state.
		/// </summary>
		public Result OnClickAcceptCheck()
		{
			Result result = Result.Success;

			if( CurrentUser.HasAccess( m_ACCID_ToggleAcceptChecks ) )
			{
				// Pull in component
				IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
		
				if (oAccount != null)
				{
					// Toggle check flag
					oAccount.IsAcceptChecks = true;
					oAccount.IsAllowCheckOverrides = true;

					result	+= oAccount.Update();

					// Finally, refresh info tab
					result	+= RefreshAccountInformationViewer(null);
				}
				else
				{
					result	+= new Result( this, CustomCodes.ComponentIsNullFromCompList, 
													ResultSeverity.Error, 
													"Account component is null in OnClickAcceptCheck()" );
				}
			}
			else
			{
				result += DisplayMessage( m_MsgId_NoAccRight, "Restricting Check Payments." );
			}

			return result;
		}

		/// <summary>
		/// Is effective only while checks are refused, because RenderCheckPaymentOptions hides the
		/// override toggle whenever checks are accepted.
		/// </summary>
		public Result OnClickDoNotAllowCheckOverride()
		{
			Result result = Result.Success;

			if( CurrentUser.HasAccess( m_ACCID_ToggleAllowCheckOverrides ) )
			{
				// Pull in component
				IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
		
				if (oAccount != null)
				{
					// Toggle check flag
					oAccount.IsAllowCheckOverrides = false;

					result	+= oAccount.Update();

					// Finally, refresh info tab
					result	+= RefreshAccountInformationViewer(null);
				}
				else
				{
					result	+= new Result( this, CustomCodes.ComponentIsNullFromCompList, 
													ResultSeverity.Error, 
													"Account component is null in OnClickDoNotAllowCheckOverride()" );
				}
			}
			else
			{
				result += DisplayMessage( m_MsgId_NoAccRight, "Restrict supervisor override for check payments." );
			}

			return result;
		}

		public Result OnClickAllowCheckOverride()
		{
			Result result = Result.Success;

			if( CurrentUser.HasAccess( m_ACCID_ToggleAllowCheckOverrides ) )
			{
				// Pull in component
				IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
		
				if (oAccount != null)
				{
					// Toggle check flag
					oAccount.IsAllowCheckOverrides = true;

					result	+= oAccount.Update();

					// Finally, refresh info tab
					result	+= RefreshAccountInformationViewer(null);
				}
				else
				{
					result	+= new Result( this, CustomCodes.ComponentIsNullFromCompList, 
													ResultSeverity.Error, 
													"Account component is null in OnClickAllowCheckOverride()" );
				}
			}
			else
			{
				result += DisplayMessage( m_MsgId_NoAccRight, "Restrict supervisor override for check payments." );
			}

			return result;
		}

		/// <summary>
		/// Both controls must be found, or an Error result is returned and nothing changes. The
		/// arrangement flag then chooses the template placeholder for the toggle.
		/// </summary>
		private Result RenderDoNotArrangeOptions()
		{
			Result result = Result.Success;

			TextTemplate ttDoNotArrange		= (TextTemplate)FindControl("ttDoNotAllowArrangements");
			TextTemplate ttAllowArrangements	= (TextTemplate)FindControl("ttCreatePaymtArrangmt");

			if (ttDoNotArrange != null && ttAllowArrangements != null)
			{		
				// Pull in component		
				IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

				if( oAccount != null )
				{
					if( !oAccount.DoNotArrange )
					{
						// Arrangements allowed: the first placeholder is shown and the
						// create-arrangement control stays visible.
						ttDoNotArrange.Template		= " {0}";
						ttAllowArrangements.Visible	= true;
					}
					else
					{
						// Arrangements blocked: the second placeholder is shown and the
						// create-arrangement control is hidden.
						ttDoNotArrange.Template		= " {1}";
						ttAllowArrangements.Visible	= false;
					}
				}
				else
				{
					result	+= new Result( this, CustomCodes.ComponentIsNullFromCompList, 
												ResultSeverity.Error, 
												"Account component is null in RenderDoNotArrangeOptions()" );
				}
			}
			else
			{
				result	+= new Result( this, CustomCodes.ComponentIsNullFromCompList, 
												ResultSeverity.Error, 
												"Text Template Controls are null in RenderDoNotArrangeOptions()" );
			}

			return result;
		}

		/// <summary>
		/// Shows the accept-check toggle, plus the override toggle only when checks are not
		/// accepted. Each toggle shows " {0}" when its flag is true and " {1}" when it is false.
		/// </summary>
		private Result RenderCheckPaymentOptions()
		{
			Result result = Result.Success;

			TextTemplate ttToggleAcceptCheck		= (TextTemplate)FindControl("ttAcceptCheck");
            TextTemplate ttToggleOverride			= (TextTemplate)FindControl("ttAllowCheckOverride");

			if( ttToggleAcceptCheck != null && ttToggleOverride != null )
			{		
				// Pull in component		
				IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

				if( oAccount != null )
				{
					if( oAccount.IsAcceptChecks )
					{
						ttToggleAcceptCheck.Template	= " {0}";
						ttToggleOverride.Visible		= false;
					}
					else
					{
						ttToggleAcceptCheck.Template	= " {1}";
						ttToggleOverride.Visible		= true;

						// Handle supervisor override button
						if( oAccount.IsAllowCheckOverrides )
						{
							ttToggleOverride.Template	= " {0}";
						}
						else
						{
							ttToggleOverride.Template	= " {1}";
						}
					}
				}
				else
				{
					result	+= new Result( this, CustomCodes.ComponentIsNullFromCompList, 
												ResultSeverity.Error, 
												"Account component is null in RenderCheckPaymentOptions()" );
				}
			}
			else
			{
				result	+= new Result( this, CustomCodes.ComponentIsNullFromCompList, 
												ResultSeverity.Error, 
												"Text Template Controls are null in RenderCheckPaymentOptions()" );
			}

			return result;
		}

		/// <summary>
		/// Adds a bulleted status line under the "gaAccountStatus" parent only when checks are not
		/// accepted, choosing its wording from the override flag. An account that accepts checks
		/// gets no line, and Success is returned.
		/// </summary>
		private Result AddDoNotAcceptChecksText( ref DynamicGUI p_objDynamicGUI, IAccount oAccount )
		{
			Result result = Result.Success;
			
			if( !oAccount.IsAcceptChecks )
			{
				string m_checkText = "Check payments require supervisor approval";

				if( !oAccount.IsAllowCheckOverrides )
				{
					m_checkText = "Check payments not accepted";
				}

				// The parent must be set before each add. The label is placed inside the new text
				// template by switching the parent to that template's ID.
				p_objDynamicGUI.SetParent( "gaAccountStatus" );
										
				result += p_objDynamicGUI.AddTextTemplate( "ttAccountStatus_NoAcceptChecks", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");

				p_objDynamicGUI.SetParent( "ttAccountStatus_NoAcceptChecks" );

				result += p_objDynamicGUI.AddLabel( "lblAccountStatus_NoAcceptChecks", m_checkText, String.Empty, true );
			}

			return result;
		}

		/// <summary>
		/// Picks the confirmation text and the required right from the current suspension state:
		/// unsuspending and suspending each need their own right.
		/// </summary>
		public Result OnClickToggleSuspendFromBillingState()
		{
			Result result = Result.Success;

			string m_strText = NullDefault.StringDefault;

			// Get the component.
			IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

			// If suspended
			if (m_Account.IsSuspended)
			{
				if (this.CurrentUser.HasAccess(accid_SuspendFromBilling_unsuspend))
				{
					// Ask to unsuspend
					result += LoadLocalString(ref m_strText, "ConfirmUnsuspendFromBilling");
				}
				else
				{
					result += DisplayMessage(m_MsgId_NoAccRight, "Unsuspending Account from Billing");
					// The early return skips the confirmation box when the right is missing.
					return result;
				}
			}
			else
			{
				if (this.CurrentUser.HasAccess(accid_SuspendFromBilling_Suspend))
				{
					// Ask to suspend
					result += LoadLocalString(ref m_strText, "ConfirmSuspendFromBilling");
				}
				else
				{				
					result += DisplayMessage(m_MsgId_NoAccRight, "Suspending Account From Billing");
					return result;
				}
			}

			if (result.IsSuccess)
			{
				result += OpenMessageBox(
					m_strText,
					CmdShowMessageBox.MessageBoxType.YesNo,
					"Suspend From Billing State",
					null,
					400,
					150,
					false,
					new EventDelegate(OnConfirmChangeSuspendFromBillingState),
					CmdShowMessageBox.MessageBoxButton.No);
			}

			return result;
		}

		/// <summary>
		/// Confirmation callback of OnClickToggleSuspendFromBillingState. On "Yes" it flips the
		/// suspension state and, on success, reloads the whole tab rather than only the viewer.
		/// </summary>
		public Result OnConfirmChangeSuspendFromBillingState(params object[] p_objInput)
		{
			Result result = Result.Success;

			if (p_objInput[0] != null && Converter.CastToString(p_objInput[0]).Equals("Yes"))
			{
				// Get the component.
				IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);

				result += m_Account.ToggleSuspendFromBillingState();

				if (result.IsSuccess)
				{
					result += RefreshTab();
				}
			}

			return result;
		}

		/// <summary>
		/// Opens a read-only popup with no close callback, so closing it triggers no refresh.
		/// Accounts with a key of 1 or less are skipped; the deposit and one-off charge handlers
		/// below follow the same rule.
		/// </summary>
		public Result OnViewAllBalances()
		{
			Result result = Result.Success;
			
			// Get the component.
			IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);
			if (m_Account.AccountKey > 1)
			{
				result += CallChildApplet(
					"Welririx.Billing.AllBalancesPopupApplet",
					null,
					m_Account.AccountKey);			
			}

			return result;
		}

		public Result OnViewAllDepositCharges()
		{
			Result result = Result.Success;
			
			// Get the component.
			IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);
			if (m_Account.AccountKey > 1)
			{
				result += CallChildApplet(
					"Welririx.Billing.DepositChargePopupApplet",
					null,
					m_Account.AccountKey);			
			}

			return result;
		}

		public Result OnViewAllOneOffCharges()
		{
			Result result = Result.Success;
			
			// Get the component.
			IAccount m_Account = (IAccount) this.CompList.GetByID(m_COMPID_AccountView);
			if (m_Account.AccountKey > 1)
			{
				result += CallChildApplet(
					"Welririx.Billing.OneOffChargePopupApplet",
					null,
					m_Account.AccountKey);			
			}

			return result;
		}
		#endregion

		#endregion
	}
}
