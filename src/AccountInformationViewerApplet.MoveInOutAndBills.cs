/*
 * Renders the billing, assignment and notice-flag parts of an account view, and opens the move-in
 * and move-out modify or cancel applets. Each renderer picks a container with SetParent, then adds
 * templates, labels or buttons to the DynamicGUI, folding every call's Result into one value with
 * +=. The status renderers attach to a "gaAccountStatus" container that they do not create, while
 * RenderBills builds its own "gaBills" area. The four click handlers read the account from
 * CompList and open a child applet with its AccountKey and OnPopupClose as the delegate.
 * RenderBills also reads the "SectionPosition" and SVClosedAccount state values and the
 * current-bill and last-payment components from CompList.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Framework = Welririx.Core;
using UI = Welririx.UI.Web;
using Welririx.Billing;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

#region info view

namespace Welririx.Billing
{
	/// <summary> 
	/// This class implements account details viewer
	/// </summary>
	public partial class AccountInformationViewerApplet : InfoViewerApplet
	{
        #region Rendering Methods

        /// <summary>
		/// This method is called to render a send bills and send notices toggle link.
		/// </summary>
		/// <param name="oAccount">
		/// The account object that will be examined for the send bills and send notices information.
		/// </param>
		/// <param name="p_objDynamicGUI">
		/// The DynamicGUI object that will be used to create gui elements.
		/// </param>
		private Result RenderBillsAndNoticesToggleLink(IAccount oAccount, DynamicGUI p_objDynamicGUI)
		{
			// The Results of every Add call below are combined into this value, and later controls
			// are still added whatever an earlier call returned.
			Result oResult = Result.Success;

			// Without update access nothing is added and Success is returned unchanged.
			if (this.CurrentUser.HasAccess(accid_ManageAccount_Update))
			{
				// Both notices use the same layout: a bulleted template under gaAccountStatus
				// holds the message label, then the parent is switched back so the toggle link
				// sits beside it, aligned right.
				p_objDynamicGUI.SetParent("gaAccountStatus");

				// The comparison is exact and case-sensitive, so only "Y" shows the notice; any
				// other value renders nothing for bills.
				if (oAccount.DoNotSendBills.Equals("Y"))
				{
					string oAccountSendBills = ServerApplication.Strings.LoadLocalString("NoBills", this);

					oResult += p_objDynamicGUI.AddTextTemplate("ttAccountSendBills", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
					// The label has to be nested inside the template, so the parent moves into it
					// before AddLabel and back to gaAccountStatus afterwards for the link, whose
					// click runs rule OnClickToggleSendBillsFlag.
					p_objDynamicGUI.SetParent("ttAccountSendBills");
					oResult += p_objDynamicGUI.AddLabel("lblAccountSendBills", oAccountSendBills, String.Empty, true);
					p_objDynamicGUI.SetParent("gaAccountStatus");
					oResult += p_objDynamicGUI.AddLabel("lblAccountSendBillsLink", ServerApplication.Strings.LoadLocalString("SendBills", this), "OnClickToggleSendBillsFlag", true, DynamicGUI.ControlAlignment.Right, false);
				}

				// This is checked separately from the bills flag, so both notices can appear
				// together, each with its own toggle link.
				if (oAccount.DoNotSendNotices.Equals("Y"))
				{
					string oAccountSendNotices = ServerApplication.Strings.LoadLocalString("NoNotices", this);

					oResult += p_objDynamicGUI.AddTextTemplate("ttAccountSendNotices", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");
					p_objDynamicGUI.SetParent("ttAccountSendNotices");
					oResult += p_objDynamicGUI.AddLabel("lblAccountSendNotices", oAccountSendNotices, String.Empty, true);
					p_objDynamicGUI.SetParent("gaAccountStatus");
					oResult += p_objDynamicGUI.AddLabel("lblAccountSendNoticesLink", ServerApplication.Strings.LoadLocalString("SendNotices", this), "OnClickToggleSendNoticesFlag", true, DynamicGUI.ControlAlignment.Right, false);
				}
			}

			return oResult;

		} // end RenderBillsAndNoticesToggleLink

		/// <summary>
		/// This method is called to Render assignment status.
		/// </summary>
		/// <param name="oAccount">
		/// The account object to examine the current assignment status.
		/// </param>
		/// <param name="p_objDynamicGUI">
		/// The Dynamic UI object.
		/// </param>
		private Result RenderAssignmentStatus(IAccount oAccount, DynamicGUI p_objDynamicGUI)
		{
			Result oResult = Result.Success;
			// The employee ID is the fallback text and is replaced below whenever a non-empty name
			// is present.
			string szAssignedTo = oAccount.AssignedTo.EmployeeID.Trim();
			string szResponsibility = oAccount.Responsibility.Code.Trim();

			if (!String.IsNullOrEmpty(oAccount.AssignedTo.Name))
			{
				szAssignedTo = oAccount.AssignedTo.Name;
			}

			string szAssignResponsibility = ServerApplication.Strings.LoadLocalString("ReAssignLink", this);
			bool bDisplayResponsibilityLink = true;
			bool bDisplayAssignResponsibilityLink = true;
			string szDisplayAssignResponsibilityHistory = NullDefault.StringDefault;

			// Four cases are possible. With responsibility "R1" and assignee "E1", the
			// AssignedResponsible string gets both values. With only an assignee, Assigned is
			// used. With only a responsibility, ResponsibleTo is used and the reassign link is
			// suppressed. With neither, nothing is rendered at all.
			if (!String.IsNullOrEmpty(szAssignedTo) && !String.IsNullOrEmpty(szResponsibility))
			{
				szDisplayAssignResponsibilityHistory = ServerApplication.Strings.LoadLocalString("AssignedResponsible", this, new string[] { szResponsibility, szAssignedTo });
			}
			else if (!String.IsNullOrEmpty(szAssignedTo))
			{
				szDisplayAssignResponsibilityHistory = ServerApplication.Strings.LoadLocalString("Assigned", this, new string[] { szAssignedTo });
			}
			else if (!String.IsNullOrEmpty(szResponsibility))
			{
				szDisplayAssignResponsibilityHistory = ServerApplication.Strings.LoadLocalString("ResponsibleTo", this, new string[] { szResponsibility });
				bDisplayAssignResponsibilityLink = false;
			}
			else
			{
				bDisplayResponsibilityLink = false;
			}

			if (oResult.IsSuccess)
			{
				if (bDisplayResponsibilityLink)
				{
					p_objDynamicGUI.SetParent("gaAccountStatus");
					oResult += p_objDynamicGUI.AddTextTemplate("ttAccountAssigned", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");

					// The status label is added only if its template was created successfully.
					if (oResult.IsSuccess)
					{
						p_objDynamicGUI.SetParent("ttAccountAssigned");
						oResult += p_objDynamicGUI.AddLabel("lblAccountAssigned", szDisplayAssignResponsibilityHistory, String.Empty, true);
					}

					// The reassign link needs assign access and also an assignee; in the
					// responsibility-only case its flag is false.
					if (this.CurrentUser.HasAccess(accid_AssignAccount))
					{
						if (bDisplayAssignResponsibilityLink)
						{
							p_objDynamicGUI.SetParent("gaAccountStatus");
							oResult += p_objDynamicGUI.AddLabel("lblAssignResponsibility", szAssignResponsibility, "OnClickAssignResponsibility", true, DynamicGUI.ControlAlignment.Right, false);
						}
					}
				}
			}

			return oResult;
		}//end of RenderAssignmentStatus

		#endregion Rendering Methods
		

		///<summary>
		///This method fires when the user clic
		///k on the manage move out account so
		///that the CCA can initiate the manage
		///move out account applet for the user to update the move out information.
		///</summary>
		public Result OnClickModifyMoveOutAccount()
		{
			Result oResult = Result.Success;
			// The account is looked up under m_COMPID_AccountView. If that entry is null, the else
			// branch returns an Error result and no applet is opened.
			IAccount account = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);

			if (account != null)
			{
				// The child applet is named by its full type-name string and receives the account
				// key, with OnPopupClose passed as its event delegate.
				oResult += this.CallChildApplet("Welririx.Billing.ManageModifyMoveOutAccountApplet"
															, new EventDelegate(OnPopupClose)
															, account.AccountKey);
			}
			else
			{
				oResult += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error
										, "Account component is null in OnClickModifyMoveInAccount().");
			}
			return oResult;

		}
		///<summary>
		///This method fires when the user clic
		///k on the cancel move out account so
		///that the CCA can initiate the cancel
		///move out account applet for the user to update the move out information.
		///</summary>
		public Result OnClickCancelMoveOutAccount()
		{
			Result oResult = Result.Success;
			IAccount account = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);

			if (account != null)
			{
				// This uses the same lookup-and-launch pattern as the handler above, but targets
				// the cancel move-out applet.
				oResult += this.CallChildApplet("Welririx.Billing.ManageCancelMoveOutAccountApplet"
															, new EventDelegate (OnPopupClose)
															, account.AccountKey);
			}
			else
			{
				oResult += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error
										, "Account component is null in OnClickModifyMoveInAccount().");
			}
			return oResult;

		}

		///<summary>
		///This method fires when the user click on the modify move in account button so
		///that the CCA can initiate the manage move in account applet for the user to
		///update the move in information.
		///</summary>
		public Result OnClickModifyMoveInAccount()
		{
			Result oResult = Result.Success;
			IAccount account = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);

			if (account != null)
			{
				// This opens the modify move-in applet for the account key, using the same null
				// handling as the move-out handlers.
				oResult += this.CallChildApplet("Welririx.Billing.ManageModifyMoveInAccountApplet"
						, new EventDelegate(OnPopupClose)
						, account.AccountKey);
			}
			else
			{
				oResult += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error
										, "Account component is null in OnClickModifyMoveInAccount().");
			}
			return oResult;

		}// OnClickModifyMoveInAccount

		///<summary>
		///This method fires when the user click on the cancel move in account button so
		///that the CCA can initiate the cancel move in account applet.
		///</summary>
		public Result OnClickCancelMoveInAccount()
		{
			Result oResult = Result.Success;
			IAccount account = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);

			if (account != null)
			{
				// This opens the cancel move-in applet; a missing account component again yields
				// an Error result instead.
				oResult += this.CallChildApplet("Welririx.Billing.ManageCancelMoveInAccountApplet"
								, new EventDelegate(OnPopupClose)
								, account.AccountKey);
			}
			else
			{
				oResult += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error
										, "Account component is null in OnClickModifyMoveInAccount().");
			}

			return oResult;
		} // end OnClickCancelMoveInAccount

		/// <summary>
		/// Works out whether the current user may modify and/or cancel the pending move-in or
		/// move-out. Both out flags start at NullDefault.BoolDefault and keep that value for any
		/// account status other than the three handled here.
		/// </summary>
		private Result IsAccountEligibleForModifyAndCancel(IAccount account, out bool validForModify, out bool validForCancel)
		{
			Result oResult = Result.Success;

			validForModify = NullDefault.BoolDefault;
			validForCancel = NullDefault.BoolDefault;
				
			// While a move-in is initiated, each flag depends on its own access right, so a user
			// can be allowed to modify without being allowed to cancel, or the other way round.
			if (account.Status == AccountStatus.MoveInInitiated)
			{
				// Initiated
				if (this.CurrentUser.HasAccess(accid_MoveIn_Initiate))
				{
					validForModify = true;
				}
				if (this.CurrentUser.HasAccess(accid_MoveIn_Cancel))
				{
					validForCancel = true;
				}
			}
			else if (account.Status == AccountStatus.MoveInComplete)
			{
				// Completed
				if (account.MoveOutStatus == MoveOutStatus.None || account.MoveOutStatus == MoveOutStatus.Expired) //Check whether moveout has any records
				{
					// A completed move-in with no move-out, or only an expired one, is handed to
					// ValidateAccountForMoveInModification, which sets both flags itself.
					oResult += ValidateAccountForMoveInModification(account, out validForModify, out validForCancel);
				}
				else if (account.MoveOutStatus == MoveOutStatus.Initiated || account.MoveOutStatus == MoveOutStatus.Failed)
				{
					// Initiated 
					if (this.CurrentUser.HasAccess(accid_MoveOut_Initiate))
					{
						validForModify = true;
					}
					if (this.CurrentUser.HasAccess(accid_MoveOut_Cancel))
					{
						validForCancel = true;
					}
				}
			}
			else if (account.Status == AccountStatus.MoveOutInProgress)
			{
				//if moveout is in progress then check the moveout status to check the elegibility
				oResult += ValidateAccountForMoveOutModification(account, out validForModify, out validForCancel);
			}

			return oResult;
		}// end IsAccountEligibleForModifyAndCancel

		private Result RenderBills(DynamicGUI p_objDynamicGUI, IAccount oAccount)
		{
			Result oResult = Result.Success;
			// The section counter is read, incremented and saved back before rendering, so each
			// section gets the next number, which is later cast to a TitleBarColor. The state
			// value must already hold an int, because the unboxing cast fails otherwise.
			int nspacedSectionPosition = (int)GetStateValue("SectionPosition");
			nspacedSectionPosition++;
			SaveStateValue("SectionPosition", (int)nspacedSectionPosition);

			// An en-US format is used so that the amounts below render like "$1,234.50" whatever
			// the server culture is.
			NumberFormatInfo oNumberFormat = new CultureInfo("en-US", false).NumberFormat;

			IBill oCurrentBill = (IBill)this.CompList.GetByID(m_COMPID_CurrentBill);
			// Without a current-bill component nothing is rendered, and oResult is replaced by an
			// Alert result (see the else branch at the end).
			if (oCurrentBill != null)
			{
				ColorGroupArea oColorGroupArea = new ipsTilePanelItem();
				oColorGroupArea.ID = "gaBills";
				oColorGroupArea.Title = m_Bills;
				oColorGroupArea.FollowsRightEdge = true;
				oColorGroupArea.IconUrl = "bills";
				oColorGroupArea.TitleColor = (ColorGroupArea.TitleBarColor)nspacedSectionPosition;
				// These header button IDs match the two buttons added at the end of this method.
				oColorGroupArea.HeaderButtonStrings = "btViewBills,btViewBillImage";

				oResult += p_objDynamicGUI.AddColorGroupArea(oColorGroupArea);

				if (oResult.IsSuccess && oAccount.IsSuspended)
				{
					p_objDynamicGUI.SetParent("gaBills");
					oResult += p_objDynamicGUI.AddTextTemplate("ttSuspendFromBilling", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");

					// This text is built in English rather than loaded as a localized string, e.g.
					// "Suspended from billing " + date + " by " + employee ID.
					string sSuspensionText = "Suspended from billing " + DisplayDate(oAccount.SuspendDateTime)+ " by " + oAccount.SuspendBy.EmployeeID;

					if (oResult.IsSuccess)
					{
						p_objDynamicGUI.SetParent("ttSuspendFromBilling");
						oResult += p_objDynamicGUI.AddLabel("lblSuspensionText", sSuspensionText, String.Empty, true);
					}
					// The unsuspend link needs unsuspend access and update access, and the account
					// must not be closed; SVClosedAccount must hold a bool for the cast to work.
					if (oResult.IsSuccess && this.CurrentUser.HasAccess(accid_SuspendFromBilling_unsuspend) && !(bool)GetStateValue(SVClosedAccount) && this.CurrentUser.HasAccess(accid_ManageAccount_Update))
					{
						p_objDynamicGUI.SetParent("gaBills");
						oResult += p_objDynamicGUI.AddLabel("lblUnsuspendLink", "Unsuspend From Billing", "OnClickToggleSuspendFromBillingState", true, DynamicGUI.ControlAlignment.Right, false);
					}
				}

				if (oResult.IsSuccess)
				{

					// A bill key above 1 shows the current-bill line; a key of 1 or less shows the
					// "No Bills have been created" line instead.
					if (oCurrentBill.BillKey > 1)
					{
						p_objDynamicGUI.SetParent("gaBills");
						// The three placeholders are filled by the three labels added below: the
						// caption, the clickable amount, and the date phrase.
						oResult += p_objDynamicGUI.AddTextTemplate("ttCurrentBill", "{0}{1}{2}", m_TxtTemplate_Width, true, "BulletImage.gif");

						if (oResult.IsSuccess)
						{
							string szCurrentBill = "Current bill ";
							if (oCurrentBill.IsEstimated)
							{
								szCurrentBill += " based on estimates ";
							}
							string sCurrentAmt = (oCurrentBill.BillAmount).ToString("C", oNumberFormat);
							string sDisplayDate = String.Empty;

							// The first matching case wins: reversed, then paid, then a past
							// delinquent date, then a past due date, and otherwise "due". For
							// example, an unpaid bill due yesterday with no delinquent date shows
							// "overdue since"; if its delinquent date has also passed, it shows
							// "past due since". Because the dates are compared with today's date,
							// a bill due today still reads "due".
							if (oCurrentBill.IsReversed)
							{
								sDisplayDate = " was reversed ";
							}
							else if (oCurrentBill.IsPaid)
							{
								sDisplayDate = "paid&nbsp;" + DisplayDate(oCurrentBill.PaidDateTime);
							}
							else if (oCurrentBill.DelinquentDate.CompareTo(NullDefault.DateTimeDefault) != 0 && oCurrentBill.DelinquentDate < DateTime.Now.Date)
							{
								sDisplayDate = "past due since&nbsp;" + DisplayDate(oCurrentBill.DelinquentDate);
							}
							else if (oCurrentBill.DueDate.CompareTo(NullDefault.DateTimeDefault) != 0 && oCurrentBill.DueDate < DateTime.Now.Date)
							{
								sDisplayDate = "overdue since&nbsp;" + DisplayDate(oCurrentBill.DueDate);
							}
							else
							{
								sDisplayDate = "due&nbsp;" + DisplayDate(oCurrentBill.DueDate);
							}

							p_objDynamicGUI.SetParent("ttCurrentBill");
							oResult += p_objDynamicGUI.AddLabel("lblCurrentBill", szCurrentBill + "&nbsp;", String.Empty, true);
							if (oResult.IsSuccess)
							{
								// The amount label's ID carries the bill key (e.g.
								// "lblCurrentAmt_42"), and clicking it runs the
								// OnClickCurrentBillAmt rule.
								oResult += p_objDynamicGUI.AddLabel("lblCurrentAmt_" + oCurrentBill.BillKey, sCurrentAmt, "OnClickCurrentBillAmt", true);
							}
							if (oResult.IsSuccess)
							{
								oResult += p_objDynamicGUI.AddLabel("lblDisplayDate", "&nbsp;" + sDisplayDate, String.Empty, true);
							}
						}
					}
					else
					{
						p_objDynamicGUI.SetParent("gaBills");
						oResult += p_objDynamicGUI.AddTextTemplate("ttNoBill", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");

						if (oResult.IsSuccess)
						{
							string szNoBill = "No Bills have been created";

							p_objDynamicGUI.SetParent("ttNoBill");
							oResult += p_objDynamicGUI.AddLabel("lblNoBill", szNoBill, String.Empty, true);
						}
					}

					// The arrangement link appears only when the PaymentArrangement feature switch
					// is on, the account is not marked DoNotArrange, the account is open, and the
					// user has both create-arrangement and update access.
					if (this.FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.PaymentArrangement) && !oAccount.DoNotArrange && oResult.IsSuccess && this.CurrentUser.HasAccess(accid_CreatePaymtArrangmt) && !(bool)GetStateValue(SVClosedAccount) && this.CurrentUser.HasAccess(accid_ManageAccount_Update))
					{
						p_objDynamicGUI.SetParent("gaBills");
						oResult += p_objDynamicGUI.AddLabel("lblCreatePaymtArrgmtLink", "Create Payment Arrangement", "OnClickCreatePaymentArrangement", true, DynamicGUI.ControlAlignment.Right, false);

					}

					if (oResult.IsSuccess)
					{
						// If the last-payment component is null, oResult is overwritten rather
						// than added to, which discards the results combined so far.
						IPayment oLastPayment = (IPayment)this.CompList.GetByID(m_COMPID_LastPayment);
						if (oLastPayment != null)
						{
							// This uses the same threshold as for bills: a key of 1 or less shows
							// the "No Payments have been received" line.
							if (oLastPayment.PaymentKey <= 1)
							{
								p_objDynamicGUI.SetParent("gaBills");
								oResult += p_objDynamicGUI.AddTextTemplate("ttNoPayment", "{0}", m_TxtTemplate_Width, true, "BulletImage.gif");

								if (oResult.IsSuccess)
								{
									string szNoPayment = "No Payments have been received";

									p_objDynamicGUI.SetParent("ttNoPayment");
									oResult += p_objDynamicGUI.AddLabel("lblNoPayment", szNoPayment, String.Empty, true);
								}
							}
							else
							{
								string szLastPayment = "Last Payment ";
								string sLastPaymentAmt = (oLastPayment.Amount).ToString("C", oNumberFormat);
								string sDisplayReceivedDate = String.Empty;
								p_objDynamicGUI.SetParent("gaBills");
								oResult += p_objDynamicGUI.AddTextTemplate("ttLastPayment", "{0}{1}{2}", m_TxtTemplate_Width, true, "BulletImage.gif");

								// The status is compared with the enum name as a string. A
								// reversed payment is labelled "(reversed)" even if it is
								// unposted, because that check comes first.
								if (oLastPayment.Status == PaymentStatus.Reversed.ToString())
								{
									sDisplayReceivedDate = " received " + DisplayDate(oLastPayment.ReceivedDateTime) + " (reversed)";
								}
								else if (!oLastPayment.IsPosted)
								{
									sDisplayReceivedDate = " received " + DisplayDate(oLastPayment.ReceivedDateTime) + " (unposted)";
								}
								else
								{
									sDisplayReceivedDate = " received " + DisplayDate(oLastPayment.ReceivedDateTime);
								}

								p_objDynamicGUI.SetParent("ttLastPayment");
								oResult += p_objDynamicGUI.AddLabel("lblLastPayment", szLastPayment + "&nbsp;", String.Empty, true);

								if (oResult.IsSuccess)
								{
									oResult += p_objDynamicGUI.AddLabel("lblPaymentAmt_" + oLastPayment.PaymentKey, sLastPaymentAmt, "OnClickPaymentAmt", true);
								}
								if (oResult.IsSuccess)
								{
									oResult += p_objDynamicGUI.AddLabel("lblDisplayReceivedDate", "&nbsp;" + sDisplayReceivedDate, String.Empty, true);
								}
							}
						}
						else
						{
							oResult = new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Alert, " oLastPayment was null in RenderBills().");
						}

						if (oResult.IsSuccess)
						{
							// Arrangements are loaded fresh for the account on every render, and
							// each one gets its own bullet whose IDs carry the arrangement key.
							IPaymentArrangementCollection oPaymentArrangementCollection = ServerApplication.NewComponent<IPaymentArrangementCollection>();
							oResult += oPaymentArrangementCollection.GetPaymentArrangements(oAccount.AccountKey);
							if (oPaymentArrangementCollection.Count > 0)
							{
								foreach (IPaymentArrangement oPaymentArrangement in oPaymentArrangementCollection)
								{
									bool arrangementFound = true;
									string szPaymtArrgmt = String.Empty;
									// Any status other than Created, InNotice or Broken leaves the
									// caption empty, but arrangementFound stays true, so the
									// bullet is still rendered with just the payment line.
									if (oPaymentArrangement.ArrangementStatus.Equals(ArrangementStatus.Created))
									{
										szPaymtArrgmt = "Active Arrangement";
									}
									else if (oPaymentArrangement.ArrangementStatus.Equals(ArrangementStatus.InNotice))
									{
										szPaymtArrgmt = "Arrangement in Notice";
									}
									else if (oPaymentArrangement.ArrangementStatus.Equals(ArrangementStatus.Broken))
									{
										// The histories are sorted newest first and the loop
										// breaks after the first entry, so only the most recent
										// history decides. If that entry is Broken and closed, the
										// arrangement is hidden.
										oPaymentArrangement.ArrangementStatusHistories.SetOrderBy("AddedDateTime", OrderByDirection.Descending);
										foreach (IArrangementStatusHistory oArrangementStatusHistory in oPaymentArrangement.ArrangementStatusHistories)
										{
											if (oArrangementStatusHistory.Status == ArrangementStatus.Broken && oArrangementStatusHistory.isClosed == true)
											{
												arrangementFound = false;
											}
											break;
										}
										if (arrangementFound)
										{
											szPaymtArrgmt = "Broken Arrangement but not closed";
										}
									}

									if (arrangementFound)
									{
										p_objDynamicGUI.SetParent("gaBills");
										oResult += p_objDynamicGUI.AddTextTemplate("ttPaymtArrgmt_" + oPaymentArrangement.PaymentArrangementKey, "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");

										p_objDynamicGUI.SetParent("ttPaymtArrgmt_" + oPaymentArrangement.PaymentArrangementKey);
										oResult += p_objDynamicGUI.AddLabel("lblPaymtArrangmt_" + oPaymentArrangement.PaymentArrangementKey, szPaymtArrgmt + "&nbsp;", "OnClickViewPaymentArrangement", true);

										int daysBehind = NullDefault.IntDefault;
										decimal nextPaymentAmt = NullDefault.DecimalDefault;
										DateTime nextPaymentDate = NullDefault.DateTimeDefault;
										// A positive days-behind count shows the past-due text,
										// e.g. "Past due amount of $40.00 is 5 days behind".
										// Otherwise the next payment is shown, and if the next
										// date stays at its default value the line reads "All
										// arranged payments have been made".
										oPaymentArrangement.GetDaysBehind(ref daysBehind);
										if (daysBehind > 0)
										{
											szPaymtArrgmt = "&nbsp;Past due amount of&nbsp;" + oPaymentArrangement.PastDueAmount.ToString("C", oNumberFormat) + "&nbsp;is&nbsp;" + daysBehind + "&nbsp;days behind";
										}
										else
										{
											oPaymentArrangement.GetNextPaymentInformation(ref nextPaymentAmt, ref nextPaymentDate);
											if (nextPaymentDate != NullDefault.DateTimeDefault)
											{
												szPaymtArrgmt = "&nbsp;Next payment of&nbsp;" + nextPaymentAmt.ToString("C", oNumberFormat) + "&nbsp;is due&nbsp;" + DisplayDate(nextPaymentDate);
											}
											else
											{
												szPaymtArrgmt = "&nbsp;All arranged payments have been made";
											}
										}
										oResult += p_objDynamicGUI.AddLabel("lblArrangmtInfo_" + oPaymentArrangement.PaymentArrangementKey, szPaymtArrgmt, String.Empty, true);
									}
								}
							}
						}


						if (oResult.IsSuccess && FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.BudgetBilling))
						{
							// Only plans whose status is not Expired are listed, and only when the
							// BudgetBilling feature switch is on.
							IEnumerable<IBudgetBillingPlan> activeBudgetBillPlans = oAccount.BudgetBillingPlans.Cast<IBudgetBillingPlan>().Where(bbp => bbp.Status != BudgetBillingPlanStatus.Expired);
							foreach (IBudgetBillingPlan bbp in activeBudgetBillPlans)
							{
								string bbpDash = string.Empty;
								string bbpStatus = string.Empty;

								p_objDynamicGUI.SetParent("gaBills");
								oResult += p_objDynamicGUI.AddTextTemplate("ttBudgetBillingPlan_" + bbp.BudgetBillingPlanKey, "{0}{1}", m_TxtTemplate_Width, true, "BulletImage.gif");

								p_objDynamicGUI.SetParent("ttBudgetBillingPlan_" + bbp.BudgetBillingPlanKey);

								bbpDash = "Budget Billing";
								bbpStatus = bbp.BillType.BillType;

								// For Pending and AutoReview plans, the next settlement date is
								// appended to the text that is passed as the last AddLabel
								// argument alongside the bill type.
								if (bbp.Status.Equals(BudgetBillingPlanStatus.Pending) || bbp.Status.Equals(BudgetBillingPlanStatus.AutoReview))
								{
									bbpStatus += " Next settlement " + DisplayDate(bbp.NextSettlementDate);
								}

								oResult += p_objDynamicGUI.AddLabel("lblBudgetBillingPlan_" + bbp.BudgetBillingPlanKey, bbpDash + " ", "OnClickBudgetBillingInfoviewer", true, DynamicGUI.ControlAlignment.Left, false, 80, bbpStatus);

								bbpDash = String.Empty;

								if (bbp.Status.Equals(BudgetBillingPlanStatus.Pending))
								{
									bbpDash = "to start ";
									// "on " is left out when the start date is yesterday, today or
									// tomorrow. A plan starting in ten days reads "to start on
									// <date>", while one starting tomorrow reads "to start
									// <date>".
									if (!bbp.PlanStartDate.Date.Equals(DateTime.Today.Date) && !bbp.PlanStartDate.Date.Equals(DateTime.Today.Date.AddDays(1)) && !bbp.PlanStartDate.Date.Equals(DateTime.Today.Date.AddDays(-1)))
									{
										bbpDash += "on ";
									}
									bbpDash += DisplayDate(bbp.PlanStartDate);
								}
								else if (bbp.Status.Equals(BudgetBillingPlanStatus.AutoReview))
								{
									// ToString("C") here has no format provider, so it uses the
									// current culture, unlike the en-US amounts earlier in this
									// method.
									bbpDash = "Plan Year Variance " + bbp.PlanYearVarianceBalance.ToString("C") + " (" + bbp.PlanYearVariancePercentage + "%)";
								}
								else if (bbp.Status.Equals(BudgetBillingPlanStatus.OffCycle))
								{
									bbpDash = "to end " + DisplayDate(bbp.PlanEndDate) + " Plan Year Variance " + bbp.PlanYearVarianceBalance.ToString("C");
								}

								// Statuses other than Pending, AutoReview and OffCycle get an
								// empty second label.
								oResult += p_objDynamicGUI.AddLabel("lblBudgetBillingPlanInfo_" + bbp.BudgetBillingPlanKey, bbpDash, String.Empty, true);
							}
						}

						if (oResult.IsSuccess)
						{
							// These two buttons supply the IDs listed in the area's
							// HeaderButtonStrings.
							Button btViewBills = new Button();
							btViewBills.ID = "btViewBills";
							btViewBills.DownImageUrl = "Billing\\Display_pressed.gif";
							btViewBills.OverImageUrl = "Billing\\Display_mouseover.gif";
							btViewBills.UpImageUrl = "Billing\\Display.gif";
							btViewBills.ButtonText = "View all bills on this account";
							btViewBills.ClickRuleId = "OnClickViewBills";
							p_objDynamicGUI.SetParent("gaBills");
							oResult += p_objDynamicGUI.AddButton(btViewBills);
						}
						if (oResult.IsSuccess)
						{
							Button btViewBillImage = new Button();
							btViewBillImage.ID = "btViewBillImage";
							btViewBillImage.DownImageUrl = "Billing\\Image_pressed.gif";
							btViewBillImage.OverImageUrl = "Billing\\Image_mouseover.gif";
							btViewBillImage.UpImageUrl = "Billing\\Image.gif";
							btViewBillImage.ButtonText = "View current bill image for this account";
							btViewBillImage.ClickRuleId = "OnClickViewBillImage";
							p_objDynamicGUI.SetParent("gaBills");
							oResult += p_objDynamicGUI.AddButton(btViewBillImage);
						}
					}
				}
			}
			else
			{
				// oResult is replaced rather than added to, so the Alert result is the only value
				// returned when there is no current bill.
				oResult = new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Alert, " oCurrentBill was null in RenderBills().");
			}

			return oResult;
		}// end RenderBills
	}
}

#endregion info view
