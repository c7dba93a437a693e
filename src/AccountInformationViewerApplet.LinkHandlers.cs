/*
 * Link and label click handlers for the account information viewer. Most handlers read a key
 * either from the account, bill or payment component in CompList or from the tail of the clicked
 * control's id (VContext.SourceID), and open a child applet for that key. Keys of 1 or less are
 * treated as having no record, so nothing opens. The callback passed to CallChildApplet decides
 * what happens when the popup closes: OnPopupClose refreshes the viewer unless the popup returns
 * "Cancel", OnPopupCloseAlwaysRefresh always refreshes, and null refreshes nothing. Some handlers
 * first set a saved state value to false so that flag is already reset when the refreshing
 * callback runs.
 */
using System;
using System.Data;
using System.IO;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

using Welririx.MeterManagement.Water;
namespace Welririx.Billing
{
	public partial class AccountInformationViewerApplet : InfoViewerApplet
	{
		#region ViewAllPayments
		/// <summary>
		/// Opens the payment grid for the viewed account and always refreshes on close.
		/// SVLastPaymentLoaded is set to false first, as in the last-payment link below.
		/// </summary>
		public Result OnViewAllPayments()
		{
			var oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

			if (oAccount.AccountKey > 1)
			{
				this.SaveStateValue(SVLastPaymentLoaded, false);
				oResult += this.CallChildApplet("Welririx.Billing.PaymentGridPopupApplet", new EventDelegate(OnPopupCloseAlwaysRefresh), oAccount.AccountKey);
			}

			return oResult;
		}
		#endregion

		#region OnClickViewAllAccountTransactions
		/// <summary>
		/// Opens the transaction grid popup in "Transaction" mode. It has no close callback, so the
		/// viewer is not refreshed afterwards.
		/// </summary>
		public Result OnViewAllAccountTransactions()
		{
			var oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

			if (oAccount.AccountKey > 1)
			{
				oResult += this.CallChildApplet("Welririx.Billing.TransactionGridPopupApplet", null, oAccount.AccountKey, "Transaction");
			}
			return oResult;
		}
		#endregion

		#region OnClickViewAllDepositTransactions
		/// <summary>
		/// Opens the same popup as the all-transactions link, with "Deposit" as the extra argument
		/// instead of "Transaction".
		/// </summary>
		public Result OnViewAllDepositTransactions()
		{
			var oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

			if (oAccount.AccountKey > 1)
			{
				oResult += this.CallChildApplet("Welririx.Billing.TransactionGridPopupApplet", null, oAccount.AccountKey, "Deposit");
			}
			return oResult;
		}
		#endregion

		#region OnClickReviewCurrentBillOnTransactions
		/// <summary>
		/// Three outcomes: a null bill component returns an Error result, a bill key of 1 or less
		/// shows the no-current-bill message and still returns Success, and otherwise the bill
		/// viewer opens.
		/// </summary>
		public Result OnClickReviewCurrentBillOnTransactions()
		{
			var oResult = Result.Success;
			IBill oCurrentBill = (IBill)CompList.GetByID(m_COMPID_CurrentBill);

			if (oCurrentBill != null)
			{
				if ((oCurrentBill.BillKey > 1))
				{
					// Set before the call so the current-bill flag is already false when
					// OnPopupCloseAlwaysRefresh refreshes the viewer.
					this.SaveStateValue(SVCurrentBillLoaded, false);
					oResult += this.CallChildApplet(m_BILLINFOVIEWERAppletMoniker, new EventDelegate(OnPopupCloseAlwaysRefresh), oCurrentBill.BillKey);
				}
				else
				{
					DisplayMessage(m_MsgId_NoCurrentBill);
				}
			}
			else
			{
				oResult = new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Error, " oCurrentBill was null in OnClickReviewCurrentBillOnTransactions().");
			}

			return oResult;
		}
		#endregion

		#region OnClickReviewPriorBillOnTransactions
		/// <summary>
		/// Same three outcomes as the current-bill link, but the bill viewer opens without a close
		/// callback and no state value is reset.
		/// </summary>
		public Result OnClickReviewPriorBillOnTransactions()
		{
			var oResult = Result.Success;
			IBill oPriorBill = (IBill)CompList.GetByID(m_COMPID_PriorBill);

			if (oPriorBill != null)
			{
				if (oPriorBill.BillKey > 1)
				{
					oResult += this.CallChildApplet(m_BILLINFOVIEWERAppletMoniker, null, oPriorBill.BillKey);
				}
				else
				{
					DisplayMessage(m_MsgId_NoPriorBill);
				}
			}
			else
			{
				oResult = new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Error, " oPriorBill was null in OnClickReviewPriorBillOnTransactions().");
			}

			return oResult;
		}
		#endregion

		#region OnClickReviewLastPaymentOnTransactions
		/// <summary>
		/// Opens the payment info viewer for the last payment component. A key of 1 or less shows a
		/// message instead, and a null component yields an Error result.
		/// </summary>
		public Result OnClickReviewLastPaymentOnTransactions()
		{
			Result oResult = Result.Success;
			IPayment oLastPayment = (IPayment)CompList.GetByID(m_COMPID_LastPayment);

			if (oLastPayment != null)
			{
				if (oLastPayment.PaymentKey > 1)
				{
					this.SaveStateValue(SVLastPaymentLoaded, false);
					oResult += this.CallChildApplet("Welririx.Billing.PaymentInfoviewerApplet", new EventDelegate(OnPopupCloseAlwaysRefresh), oLastPayment.PaymentKey);
				}
				else
				{
					DisplayMessage(m_MsgId_NoLastPayment);
				}
			}
			else
			{
				oResult = new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Error, " oLastPayment was null in OnClickReviewPriorBillOnTransactions().");
			}

			return oResult;
		}
		#endregion

		#region OnViewTradeWasteDetail
		/// <summary>
		/// Asks the trade waste component to load the account's last trade waste record, then opens
		/// the management applet for that record's key.
		/// </summary>
		public Result OnViewTradeWasteDetail()
		{
			var result = Result.Success;
			IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);
			IAccountTradeWaste accountTradeWaste = (IAccountTradeWaste)CompList.GetByID(m_CompID_AccountTradeWaste);

			if (result.IsSuccess)
			{
				// The load result is added into result, so a failed lookup still appears in the
				// returned Result even if the popup opens.
				result += accountTradeWaste.GetLastTradeWasteByAccountKey(account.AccountKey);
			}

			if (accountTradeWaste != null)
			{
				// A key of 1 or less after the load means the account has no trade waste record,
				// so only a message is shown.
				if (accountTradeWaste.AccountTradeWasteKey > 1)
				{
					result += CallChildApplet("Welririx.Billing.ManageAccountTradeWasteInformationApplet", new EventDelegate(OnPopupCloseAlwaysRefresh), accountTradeWaste.AccountTradeWasteKey);
				}
				else
				{
					DisplayMessage(m_MsgId_NoLastAccountTradeWaste);
				}
			}
			else
			{
				result = new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Error, " oAccountTradeWaste was null in OnViewTradeWasteDetail().");
			}

			return result;
		}
		#endregion

		#region OnClickMeterId()
		/// <summary>
		/// The source id is split on underscores: part 3 is the meter key and part 4 is the service
		/// type id. For example, "a_b_c_500_23" gives meter key 500 and service type 23, which
		/// opens the viewer applet of the 23 case.
		/// </summary>
		public Result OnClickMeterId()
		{
			Result oResult = Result.Success;
			string sControlID = this.VContext.SourceID;
			string sAppletMoniker = Welririx.Core.Business.NullDefault.StringDefault;
			string[] sParameters = sControlID.Split('_');
			// Fewer than five underscore-separated parts would make these indexes throw, so the
			// control id must keep this shape.
			String sMeterID = sParameters[3];
			string iServiceTypeKey = sParameters[4];
			int iMeterKey = Welririx.Core.Converter.CastToInt(sMeterID);
			int iServiceTypeID = Welririx.Core.Converter.CastToInt(iServiceTypeKey);
			if (iMeterKey > 1)
			{
				IAccount oAccount = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);
				if (oAccount != null)
				{


					// The service type id chooses the viewer. The first case goes through
					// CallWaterMeterServiceViewerApplet with the account, and the other two call
					// their applet monikers directly. Any other id opens nothing and returns
					// Success.
					switch (iServiceTypeID)
					{

						case 42://water servicetype

							oResult += CallWaterMeterServiceViewerApplet(oAccount, iMeterKey);
							break;
						case 23://sewer servicetype
							sAppletMoniker = "Welririx.AssetManagement.Sewer.SewerMeterInfoViewerApplet";
							oResult += this.CallChildApplet(sAppletMoniker, null, iMeterKey);
							break;
						case 116://storm servicetype
							sAppletMoniker = "Welririx.AssetManagement.Storm.StormMeterInfoViewerApplet";
							oResult += this.CallChildApplet(sAppletMoniker, null, iMeterKey);
							break;
						default:
							break;
					}
				}
			}
			return oResult;
		}
		#endregion

		#region OnClickMultipleMeter()
		/// <summary>
		/// Takes the text after "lblMeterId_" (11 characters) as the account meter key. For
		/// example, "lblMeterId_77" gives 77 and opens the multiple meter popup.
		/// </summary>
		public Result OnClickMultipleMeter()
		{
			Result oResult = Result.Success;
			String sControlValue = this.VContext.SourceID;
			int iIndex = sControlValue.IndexOf("lblMeterId_");
			sControlValue = sControlValue.Substring(iIndex + 11);
			int iAccountMeterKey = Welririx.Core.Converter.CastToInt(sControlValue);
			if (iAccountMeterKey > 1)
			{
				oResult += this.CallChildApplet("Welririx.Billing.MultipleMeterPopupApplet", null, iAccountMeterKey);
			}
			return oResult;
		}
		#endregion

		#region OnAccountNumberCustomPopupClick

		/// <summary>
		/// Opens the account number lookup preset with the current text of the decorated
		/// ebAccountNo box. The chosen value comes back through OnAccountNumberPopupClosed.
		/// </summary>
		public Result OnAccountNumberCustomPopupClick()
		{
			var oResult = Result.Success;
			string sAccountNumber = Core.Converter.CastToString(GetControlValue(GetDecoratedName("ebAccountNo")));
			oResult += CallChildApplet("Welririx.Billing.AccountNumberPopupApplet", this.OnAccountNumberPopupClosed, sAccountNumber); // just open up the popup first with presets

			return oResult;
		}
		/// <summary>
		/// Expects a GridState as the first argument and copies the "Account.Number" cell of its
		/// first selected row into the control that raised the event. With no arguments, or a first
		/// argument that is not a GridState, it does nothing and returns Success.
		/// </summary>
		public Result OnAccountNumberPopupClosed(params object[] p_SelectedAccountInfo)
		{
			Result oResult = Result.Success;
			if (p_SelectedAccountInfo.Length > 0)
			{
				GridState selectedAccounts = p_SelectedAccountInfo[0] as GridState;
				if (selectedAccounts != null)
				{
					GridState.GridRow selRow = selectedAccounts.SelectedRows[0];
					string sAccountNumber = Core.Converter.CastToString(selRow.Cells["Account.Number"].Value);
					//set text box to the account number
					oResult = SetControlValue(this.VContext.SourceID, sAccountNumber); // Set the new account number text

				}
			}
			return oResult;
		}

		#endregion

		#region OnClickTransferCredits
		/// <summary>
		/// Opens the transfer credits applet. On close, OnPopupClose refreshes the viewer unless
		/// the popup reports "Cancel".
		/// </summary>
		public Result OnClickTransferCredits()
		{
			Result oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

			if (oAccount.AccountKey > 1)
			{
				oResult += this.CallChildApplet("Welririx.Billing.TransferCreditsApplet", new EventDelegate(OnPopupClose), oAccount.AccountKey);
			}

			return oResult;
		}
		#endregion

		#region OnClickReallocateCredits
		/// <summary>
		/// Same pattern as transfer credits, but opens the reallocate credits applet.
		/// </summary>
		public Result OnClickReallocateCredits()
		{
			Result oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

			if (oAccount.AccountKey > 1)
			{
				oResult += this.CallChildApplet("Welririx.Billing.ReallocateCreditsApplet", new EventDelegate(OnPopupClose), oAccount.AccountKey);
			}


			return oResult;
		}
		#endregion

		#region OnClickService
		/// <summary>
		/// Reads the service key after "lblService_" (11 characters). For example, "lblService_42"
		/// gives 42. The popup opens only when both the service key and the account key are above
		/// 1.
		/// </summary>
		public Result OnClickService()
		{
			Result oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

			if (oAccount != null)
			{
				string control = this.VContext.SourceID;
				int iIndex = control.IndexOf("lblService_");
				control = control.Substring(iIndex + 11);
				int iServiceKey = Core.Converter.CastToInt(control);
				if (iServiceKey > 1 && oAccount.AccountKey > 1)
				{
					oResult += this.CallChildApplet("Welririx.Billing.ManageAccountServicesApplet", new EventDelegate(OnPopupClose), oAccount.AccountKey, iServiceKey);
				}
			}
			else
			{
				// A missing account is reported with Information severity, not Error as in the
				// bill and payment links.
				oResult = new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Information, "Account is null in OnService().");
			}
			return oResult;
		}
		#endregion

		#region OnClickDispute
		/// <summary>
		/// Reads the dispute key from the control id after the "lblCompletedDispute_" position and
		/// opens the dispute viewer, refreshing on close unless it is cancelled.
		/// </summary>
		public Result OnClickDispute()
		{
			Result oResult = Result.Success;
			String control = VContext.SourceID;
			int iIndex = control.IndexOf("lblCompletedDispute_");
			control = control.Substring(iIndex + numberOfPendingItems);
			int iDisputeKey = Core.Converter.CastToInt(control);
			if (iDisputeKey > 1)
			{
				oResult += CallChildApplet("Welririx.Billing.DisputeInfoViewerApplet", new EventDelegate(OnPopupClose), iDisputeKey);
			}
			return oResult;
		}
		#endregion

		#region OnClickCurrentBillAmt
		/// <summary>
		/// Reads the bill key after "lblCurrentAmt_" (14 characters). The current-bill flag is
		/// cleared even when the key turns out to be 1 or less and no popup opens.
		/// </summary>
		public Result OnClickCurrentBillAmt()
		{
			Result oResult = Result.Success;
			string control = this.VContext.SourceID;
			int iIndex = control.IndexOf("lblCurrentAmt_");
			control = control.Substring(iIndex + 14);
			int iBillKey = Core.Converter.CastToInt(control);
			this.SaveStateValue(SVCurrentBillLoaded, false);
			if (iBillKey > 1)
			{
				oResult += this.CallChildApplet(m_BILLINFOVIEWERAppletMoniker, new EventDelegate(OnPopupCloseAlwaysRefresh), iBillKey);
			}
			return oResult;
		}
		#endregion

		#region Budget Billing
		#region OnClickBudgetBillingInfoviewer
		/// <summary>
		/// Accepts two id prefixes. "lblBudgetBillingPlan_" is 21 characters and "lblPlan_" is 8.
		/// For example, "lblPlan_15" gives 15. If neither prefix is present, the key string stays
		/// empty, and nothing opens unless it converts to a value above 1.
		/// </summary>
		public Result OnClickBudgetBillingInfoviewer()
		{
			Result oResult = Result.Success;
			string sControlID = this.VContext.SourceID;
			int iIndex = 0;
			string sBudgetPlanKey = string.Empty;
			// The longer prefix is tested first. An id containing "lblBudgetBillingPlan_" does not
			// contain "lblPlan_", so the order only matters if both could appear.
			if (sControlID.Contains("lblBudgetBillingPlan_"))
			{
				iIndex = sControlID.IndexOf("lblBudgetBillingPlan_");
				sBudgetPlanKey = sControlID.Substring(iIndex + 21);
			}
			else if (sControlID.Contains("lblPlan_"))
			{
				iIndex = sControlID.IndexOf("lblPlan_");
				sBudgetPlanKey = sControlID.Substring(iIndex + 8);
			}
			int iBudgetPlanKey = Core.Converter.CastToInt(sBudgetPlanKey);
			if (iBudgetPlanKey > 1)
			{
				oResult += this.CallChildApplet(m_AppletMoniker_BudgetBillingPlanInfoViewer, new EventDelegate(OnPopupCloseAlwaysRefresh), iBudgetPlanKey);
			}
			return oResult;
		}
		#endregion
		#endregion

		#region Post Processing
		#region OnClickPaymentAmt
		/// <summary>
		/// Reads the payment key after "PaymentAmt_" (11 characters) and opens the payment info
		/// viewer with an always-refresh close.
		/// </summary>
		public Result OnClickPaymentAmt()
		{
			Result oResult = Result.Success;
			String control = this.VContext.SourceID;
			int iIndex = control.IndexOf("PaymentAmt_");
			control = control.Substring(iIndex + 11);
			int iPaymentKey = Core.Converter.CastToInt(control);
			if (iPaymentKey > 1)
			{
				oResult += this.CallChildApplet("Welririx.Billing.PaymentInfoviewerApplet", new EventDelegate(OnPopupCloseAlwaysRefresh), iPaymentKey);
			}
			return oResult;
		}
		#endregion

		#region OnClickBillingRoute
		/// <summary>
		/// Reads the billing route key after "lblRouteId_" (11 characters) and opens the water
		/// meter billing route applet without a close callback.
		/// </summary>
		public Result OnClickBillingRoute()
		{
			Result oResult = Result.Success;
			String control = this.VContext.SourceID;
			int iIndex = control.IndexOf("lblRouteId_");
			control = control.Substring(iIndex + 11);
			int iWaterMeterBillingRouteKey = Core.Converter.CastToInt(control);
			if (iWaterMeterBillingRouteKey > 1)
			{
				oResult += this.CallChildApplet("Welririx.MeterManagement.Water.WaterMeterBillingRouteApplet", null, iWaterMeterBillingRouteKey);
			}
			return oResult;
		}
		#endregion
		#endregion

		#region OnClickViewLogs
		/// <summary>
		/// Opens the log grid for the account. The viewer refreshes on close unless the popup
		/// returns "Cancel".
		/// </summary>
		public Result OnClickViewLogs()
		{
			Result oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

			if (oAccount.AccountKey > 1)
			{
				oResult += this.CallChildApplet("Welririx.Billing.LogGridPopupApplet", new EventDelegate(OnPopupClose), oAccount.AccountKey);
			}

			return oResult;
		}
		#endregion

		#region Review Bills
		#region OnClickViewBills
		/// <summary>
		/// Clears the current-bill flag before checking the key, then opens the bill grid with an
		/// always-refresh close.
		/// </summary>
		public Result OnClickViewBills()
		{
			Result oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
			this.SaveStateValue(SVCurrentBillLoaded, false);
			if (oAccount.AccountKey > 1)
			{
				oResult += this.CallChildApplet("Welririx.Billing.BillGridPopupApplet", new EventDelegate(OnPopupCloseAlwaysRefresh), oAccount.AccountKey);
			}
			return oResult;
		}
		#endregion

		#region OnClickViewBillImage
		/// <summary>
		/// Tries two ways to show the current bill's output. The first is the bill type's
		/// ViewBillImage formula, which returns a location to open in a browser window. The second
		/// is the correspondence setup, which produces bytes to download. The correspondence path
		/// runs only if the formula did not handle the request.
		/// </summary>
		public Result OnClickViewBillImage()
		{
			var oResult = Result.Success;
			var m_bCorrespondenceHandled = false;
			var oOutput = new MemoryStream();
			var m_sContentType = NullDefault.StringDefault;
			var oBill = (IBill)CompList.GetByID(m_COMPID_CurrentBill);

			//	open the current bill output in the browser.
			if (oBill != null)
			{
				if (oBill.BillType.ViewBillImageFormula.HandlerKey > 1)
				{
					object oFormulaResult = null;
					oResult = ServerApplication.InvokeSpecificEvent(oBill.BillType.ViewBillImageFormula.HandlerKey, CurrentUser, ref oFormulaResult, new object[] { oBill });
					// The formula counts as handled only when the call succeeds and returns
					// non-blank text. Otherwise control falls through to the correspondence path.
					if (oResult.IsSuccess && oFormulaResult != null && oFormulaResult.ToString().Trim().Length > 0)
					{
						m_bCorrespondenceHandled = true;
						// A backslash path becomes a file URL. For example, C:\out\b.html becomes
						// "file:C:/out/b.html".
						if (oFormulaResult.ToString().Contains("\\"))
						{
							oFormulaResult = "file:" + oFormulaResult.ToString().Replace("\\", "/");
						}

						Page.AddCommand(new CmdOpenChildBrowser(oFormulaResult.ToString(), 1024, 768));
					}
				}
				if (!m_bCorrespondenceHandled && oBill.BillRun.BillType.CorrespondenceProcessSetup != null)
				{
					// Fills oOutput and m_sContentType. The content type is then turned into a
					// MIME type for the download command.
					oResult += CorrespondenceUtility.ViewCorrespondenceImage(oBill.BillRun.BillType.CorrespondenceProcessSetup, oBill.BillKey, oBill.CorrespondenceKey.CorrespondenceKey, ref oOutput, ref m_sContentType);
					if (oResult.IsSuccess)
					{
						m_bCorrespondenceHandled = true;
						var oDownloader = new CmdDownloadAttachment();
						oDownloader.FileName = "billoutput.html";
						oDownloader.ContentType = EMail.GetMimeType(m_sContentType);
						oDownloader.ShowOpenSaveDialog = false;
						oDownloader.Data = oOutput.ToArray();
						oDownloader.Height = 1024;
						oDownloader.Width = 768;
						oResult += Page.AddCommand(oDownloader);
					}
				}
			}
			// When neither path handled the bill, including a null bill component, the user sees a
			// message and the result is reset to Success. Errors from either attempt are not
			// returned.
			if (!m_bCorrespondenceHandled)
			{
				OpenMessageBox("There is no output data for the current bill on this account.", CmdShowMessageBox.MessageBoxType.OK);
				oResult = Result.Success;
			}
			return (oResult);
		}
		#endregion
		#endregion

		#region OnClickViewServices
		/// <summary>
		/// Opens the service grid for the account. No close callback is set, so nothing refreshes.
		/// </summary>
		public Result OnClickViewServices()
		{
			Result oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

			if (oAccount.AccountKey > 1)
			{
				oResult += this.CallChildApplet("Welririx.Billing.ServiceGridPopupApplet", null, oAccount.AccountKey);
			}

			return oResult;
		}
		#endregion

		#region OnClickViewConsumptionHistory
		/// <summary>
		/// Opens the consumption history grid for the account, also with no refresh on close.
		/// </summary>
		public Result OnClickViewConsumptionHistory()
		{
			Result oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

			if (oAccount.AccountKey > 1)
			{
				oResult += this.CallChildApplet("Welririx.Billing.ConsumptionHistoryGridPopupApplet", null, oAccount.AccountKey);
			}

			return oResult;
		}
		#endregion

		#region Link Not Ready
		#region OnClickViewAccountAlerts
		/// <summary>
		/// Opens the alert grid, refreshing on close unless it is cancelled.
		/// </summary>
		public Result OnClickViewAccountAlerts()
		{
			Result oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
			if (oAccount.AccountKey > 1)
			{
				oResult += CallChildApplet("Welririx.Billing.AlertGridPopupApplet", new EventDelegate(OnPopupClose), oAccount.AccountKey);
			}
			return oResult;
		}
		#endregion

		#region OnClickViewResolvedSRs
		/// <summary>
		/// Opens the resolved service request grid without a close callback.
		/// </summary>
		public Result OnClickViewResolvedSRs()
		{
			Result oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
			if (oAccount.AccountKey > 1)
			{
				oResult += CallChildApplet("Welririx.Billing.ResolvedSRGridPopupApplet", null, oAccount.AccountKey);
			}
			return oResult;
		}
		#endregion
		#endregion

		#region OnClickAccountClassPopup
		/// <summary>
		/// Passes the clicked control's current value as the preset search text. The selection
		/// returns through OnAccoutClassPopupClose.
		/// </summary>
		public Result OnClickAccountClassPopup()
		{
			Result oResult = Result.Success;
			string sAccountClass = NullDefault.StringDefault;
			sAccountClass = (string)GetControlValue(VContext.SourceID);

			// just open up the popup first with presets
			oResult += CallChildApplet("Welririx.Billing.LookupAccountClassApplet", new EventDelegate(OnAccoutClassPopupClose), sAccountClass);

			return oResult;
		}


		/// <summary>
		/// Copies the first cell of the first selected row into the account's class code. This only
		/// changes the in-memory component; nothing is saved here. A null argument, a non-GridState
		/// argument or no selected rows leaves the class unchanged.
		/// </summary>
		public Result OnAccoutClassPopupClose(object oGridState)
		{
			Result oResult = Result.Success;

			if (oGridState != null && oGridState is GridState && ((GridState)oGridState).SelectedRows.Count >= 1)
			{
				IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
				oAccount.Class.Code = ((GridState)oGridState).SelectedRows[0].Cells[0].Value.ToString();
			}

			return oResult;
		}
		#endregion

		#region OnClickBillingCycleCode
		/// <summary>
		/// Unlike most links, this passes the text after "lblCycleCode_" (13 characters) as a
		/// string code, not an integer key. It opens the cycle applet whenever that text is
		/// non-empty.
		/// </summary>
		public Result OnClickBillingCycleCode()
		{
			Result oResult = Result.Success;
			String control = this.VContext.SourceID;
			int iIndex = control.IndexOf("lblCycleCode_");
			control = control.Substring(iIndex + 13);
			if (control.Length > 0)
			{
				oResult += this.CallChildApplet("Welririx.MeterManagement.Water.WaterMeterBillingCreateModifyCycleApplet", null, control);
			}

			return oResult;
		}
		#endregion

		#region OnViewServiceRequest
		/// <summary>
		/// Reads the service request key after "lblServiceRequest_" (18 characters) and opens the
		/// request viewer, refreshing on close unless it is cancelled.
		/// </summary>
		public Result OnViewServiceRequest()
		{
			Result oResult = Result.Success;
			String control = this.VContext.SourceID;
			int iIndex = control.IndexOf("lblServiceRequest_");
			string controlID = control.Substring(iIndex + 18);
			int SRKey = Core.Converter.CastToInt(controlID);
			if (SRKey > 1)
			{
				oResult += this.CallChildApplet("Welririx.CRM.SRInfoViewerChildApplet", new EventDelegate(OnPopupClose), SRKey);
			}
			return oResult;
		}

		#endregion

		#region OnCreateServiceRequest
		/// <summary>
		/// Requires the add-service-request access right. Without it, the no-access message is
		/// shown. With it, the contact popup opens, and its result is handled by
		/// OnCloseContactPopup.
		/// </summary>
		public Result OnCreateServiceRequest()
		{
			Result oResult = Result.Success;

			if (CurrentUser.HasAccess(accid_ServiceRequest_Add))
			{
				IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
				if (oAccount != null)
				{
					oResult += this.CallChildApplet("Welririx.Billing.ContactPopupApplet", new EventDelegate(OnCloseContactPopup), oAccount.AccountKey);
				}
			}
			else
			{
				oResult += DisplayMessage(m_MsgId_NoAccRight, "Submitting Service Request");
			}

			return oResult;
		}
		/// <summary>
		/// The first parameter is the popup's modal result. 0 opens the take-a-call applet with
		/// just the account key, -1 does nothing, and any other value is passed on as an extra
		/// argument. An empty parameter array throws on index 0, which the catch turns into an
		/// Information result with code 100.
		/// </summary>
		public Result OnCloseContactPopup(params object[] p_parameters)
		{
			Result oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
			try
			{
				int iModalResult = Welririx.Core.Converter.CastToInt(p_parameters[0]);
				switch (iModalResult)
				{
					case 0:
						oResult += CallChildApplet("Welririx.CRM.TakeACallApplet", new EventDelegate(OnPopupClose), oAccount.AccountKey);
						break;
					case -1:
						break;
					default:
						oResult += CallChildApplet("Welririx.CRM.TakeACallApplet", new EventDelegate(OnPopupClose), oAccount.AccountKey, iModalResult);
						break;
				}
			}
			catch
			{
				oResult += new Result(this, 100, ResultSeverity.Information, "Unable to get Contact Information in OnCloseContactPopup().");
			}
			return oResult;
		}
		#endregion

		#region OnPopupClose
		/// <summary>
		/// Refreshes the viewer unless the first key's text is exactly "Cancel". No keys, or any
		/// other first value, still refreshes.
		/// </summary>
		public Result OnPopupClose(params object[] keys)
		{
			Result oResult = Result.Success;
			bool refreshPage = true;

			if (keys.Length > 0)
			{
				if (keys[0].ToString().Equals("Cancel"))
				{
					refreshPage = false;
				}
			}

			if (refreshPage)
			{
				oResult += RefreshAccountInformationViewer(null);
			}

			return oResult;
		}
		/// <summary>
		/// If the signup popup returns a plan key above 1, it opens the plan viewer for that key.
		/// The viewer is refreshed in every case, including when no key is returned.
		/// </summary>
		public Result OnCloseBudgetBillingSignup(params object[] keys)
		{
			Result oResult = Result.Success;
			if (keys.Length > 0)
			{
				int iKey = Core.Converter.ConvertToInt32(keys[0]);
				if (iKey > 1)
				{
					oResult += this.CallChildApplet(m_AppletMoniker_BudgetBillingPlanInfoViewer, new EventDelegate(OnPopupCloseAlwaysRefresh), iKey);
				}
			}
			oResult += RefreshAccountInformationViewer(null);
			return oResult;
		}

		/// <summary>
		/// Ignores whatever the popup returns and always refreshes the viewer.
		/// </summary>
		public Result OnPopupCloseAlwaysRefresh(params object[] keys)
		{
			Result oResult = Result.Success;

			oResult += RefreshAccountInformationViewer(null);

			return oResult;
		}

		#endregion

		#region OnClickLinkNotReady
		/// <summary>
		/// Shows the coming-soon message and returns nothing, unlike the other handlers.
		/// </summary>
		public void OnClickLinkNotReady()
		{
			DisplayMessage(m_MsgId_ComingSoon);
		}
		#endregion

		#region OnClickRefundAmount
		/// <summary>
		/// Takes everything after the last underscore as the refund key. For example,
		/// "lblRefund_88" gives 88. With no underscore, LastIndexOf returns -1 and the whole id is
		/// converted.
		/// </summary>
		public Result OnClickRefundAmount()
		{
			Result oResult = Result.Success;

			string control = this.VContext.SourceID;
			int index = control.LastIndexOf('_');
			string controlID = control.Substring(index + 1);
			int iRefundKey = Core.Converter.CastToInt(controlID);

			if (iRefundKey > 1)
			{
				oResult += this.CallChildApplet("Welririx.Billing.RefundInfoviewerApplet", new EventDelegate(OnPopupClose), iRefundKey);
			}

			return oResult;
		}
		#endregion

		#region OnClickAdjustmentInfoViewer
		/// <summary>
		/// If the id has no underscore, a message box reports the missing key instead of converting
		/// the whole id.
		/// </summary>
		public Result OnClickAdjustmentInfoViewer()
		{
			Result oResult = Result.Success;

			string control = this.VContext.SourceID;
			int index = control.LastIndexOf("_");
			if (index > -1)
			{
				control = control.Substring(index + 1);
				int iAdjustmentKey = Welririx.Core.Converter.CastToInt(control);

				if (iAdjustmentKey > 1)
				{
					oResult += this.CallChildApplet("Welririx.Billing.AdjustmentInfoviewerApplet", null, iAdjustmentKey);
				}

			}
			else
			{
				oResult += VisualApplet.OpenMessageBox("Adjustment", "No Adjustment Key Found.", this.Page);
			}

			return oResult;
		}
		#endregion

		#region OnClickDepositAdjustmentInfoViewer
		/// <summary>
		/// Same parsing as the adjustment link, but it opens the deposit adjustment viewer.
		/// </summary>
		public Result OnClickDepositAdjustmentInfoViewer()
		{
			Result oResult = Result.Success;

			string sControl = this.VContext.SourceID;
			int iIndex = sControl.LastIndexOf("_");
			if (iIndex > -1)
			{
				sControl = sControl.Substring(iIndex + 1);
				int iDepositAdjustmentKey = Welririx.Core.Converter.CastToInt(sControl);

				if (iDepositAdjustmentKey > 1)
				{
					oResult += this.CallChildApplet("Welririx.Billing.DepositAdjustmentInfoviewerApplet", null, iDepositAdjustmentKey);
				}

			}
			else
			{
				oResult += VisualApplet.OpenMessageBox("Deposit Adjustment", "No Deposit Adjustment Key Found.", this.Page);
			}

			return (oResult);
		}
		#endregion

		#region OnClickApplyDeposit
		/// <summary>
		/// Needs the apply-deposits right. When the account has no credits, unapplied deposits must
		/// exist and sum to non-zero, or a message is shown and the method returns early. An
		/// account with credits skips that check and goes straight to the popup.
		/// </summary>
		public Result OnClickApplyDeposit()
		{
			Result oResult = Result.Success;

			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
			string sMessage = NullDefault.StringDefault;

			if (CurrentUser.HasAccess(accid_ApplyDeposits))
			{
				if (!oAccount.HasCredits) // Must not have a positive balance to apply deposits.
				{

					DataTable oUnappliedDeposits;
					oResult = oAccount.GetAccountUnappliedDepositsDetails(out oUnappliedDeposits);
					if (oResult.IsSuccess)
					{
						object oDepositsSum = oUnappliedDeposits.Compute("Sum( TransactionAmount )", "");
						// An empty table is caught by the row count test. Otherwise, a sum of
						// exactly 0 means the deposits cancel out, which counts the same as having
						// none.
						if (oUnappliedDeposits.Rows.Count == 0 || ((oDepositsSum != null) && (Converter.CastToDouble(oDepositsSum) == 0)))
						{
							oResult += this.LoadLocalString(ref sMessage, "ApplyDepositChargeNotFullyPaid");
							oResult += this.OpenMessageBox(sMessage);
							return oResult;
						}
					}
				}

				// Here oResult holds the deposit lookup outcome. A failed lookup blocks the popup
				// and adds an Information result instead.
				if (oResult.IsSuccess)
				{
					oResult += CallChildApplet("Welririx.Billing.ApplyDepositsApplet", new EventDelegate(OnApplyDepositsClose), oAccount.AccountKey);
				}
				else
				{
					oResult += new Result(this, 4, ResultSeverity.Information, "Error calling GetAccountKey in OnClickApplyDeposit()");
				}
			}
			else
			{
				oResult += DisplayMessage(m_MsgId_NoAccRight, "Apply Deposits");
			}

			return oResult;
		}
		/// <summary>
		/// Same rule as OnPopupClose: a first key of "Cancel" skips the refresh, and anything else
		/// refreshes.
		/// </summary>
		public Result OnApplyDepositsClose(params object[] keys)
		{
			Result oResult = Result.Success;
			bool refreshPage = true;

			if (keys.Length > 0)
			{
				if (keys[0].ToString().Equals("Cancel"))
				{
					refreshPage = false;
				}
			}

			if (refreshPage)
			{
				oResult += RefreshAccountInformationViewer(null);
			}

			return oResult;
		}
		#endregion

		#region OnClickAssignResponsibility
		/// <summary>
		/// Opens the assign page as a 300 by 216 modal window, titled from the local string
		/// "AssignLink". Its cancel and save buttons are handled by the two methods below.
		/// </summary>
		public Result OnClickAssignResponsibility()
		{
			Result oResult = Result.Success;
			string sTitle = "AssignLink";
			sTitle = this.LoadLocalString(sTitle);
			oResult += OpenModalWindow(this.PagePath + m_ASSIGNVIEW_Page, 300, 216, sTitle);
			return oResult;
		}
		#endregion

		#region OnClickCloseAssignAccount
		// On Click Cancel button on Assign Tab Page
		public Result OnClickCloseAssignAccount()
		{
			// Reloading the account discards any edits made in the modal before the window closes.
			Result oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
			oResult = oAccount.Load(); // Resets to Original value
			oResult += CloseWindow(); // Close Modal Window
			return oResult;
		}
		#endregion

		#region OnSaveAssignAccount
		// On Click Save button on Assign Tab Page
		public Result OnSaveAssignAccount()
		{
			// Saves only when page validation passes. Otherwise the modal stays open and Success
			// is returned.
			Result oResult = Result.Success;
			if (ValidatePageControls())
			{
				IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
				oResult = oAccount.Update();
				// The string matches the name of ReturnFromQuickLink below, which refreshes the
				// tab after the modal closes.
				oResult += this.CloseModalView("ReturnFromQuickLink");
			}
			return oResult;
		}
		#endregion

		#region ReturnFromQuickLink
		/// <summary>
		/// Refreshes the current tab after the assign modal has saved and closed.
		/// </summary>
		public Result ReturnFromQuickLink()
		{
			return RefreshTab();
		}
		#endregion

		#region OnClickReviewNotice
		/// <summary>
		/// Opens the notice schedule lookup for the account family and the account number. The 0
		/// and true are passed through unchanged.
		/// </summary>
		public Result OnClickReviewNotice()
		{
			Result oResult = Result.Success;
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

			if (oAccount != null)
			{
				oResult += CallChildApplet("Welririx.Core.Notice.LookupNoticeScheduleApplet", new EventDelegate(OnNoticesPopupClosed), Converter.CastToInt(BillingFamily.Account), 0, oAccount.Number, true);
			}

			else
			{
				oResult += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Information, "oAccount object not found from CompList in OnClickReviewNotice()");
			}

			return oResult;
		}


		/// <summary>
		/// Receives the notice lookup's close arguments but does not use them, so closing it
		/// changes nothing on the viewer.
		/// </summary>
		public Result OnNoticesPopupClosed(params object[] p_SelectedAccountInfo)
		{
			Result oResult = Result.Success;

			return oResult;
		}
		#endregion

	}
}
