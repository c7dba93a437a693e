/*
 * Handles the account viewer's charge, budget billing, delinquency and navigation clicks, and
 * rebuilds its transactions tab. Several handlers check the user's access right first, and most
 * take a key from the account, from an argument or from the clicked control's source ID, then open
 * a child applet with it. The show/hide handlers flip an expansion flag kept in state and call
 * RenderDynamicallyTransactionsTab. That method swaps in the summary control and has
 * ShowHideOneoffChargesGrid and ShowHideDepositChargesGrid pick the detailed or summary view from
 * those flags. Results are merged with +=, so a later IsSuccess check also sees any earlier
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Property;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;


namespace Welririx.Billing
{
	/// <summary>
	/// AccountInformationViewerApplet is used for viewing information about an Account
	///  and allows the user to take certain actions depending on the user's clearance level.  
	/// </summary>
	public partial class AccountInformationViewerApplet : InfoViewerApplet
	{
		#region OnAddDepositCharge_Click
		/// <summary>
		/// Opens the add-deposit-charge child applet for the current account when the user has the
		/// deposit-add right, with OnPopupClose as the close callback. Without the right, a
		/// no-access message naming the action is shown and no applet opens.
		/// </summary>
		public Result OnAddDepositCharge()
		{
			Result				result						= Result.Success;

			if( CurrentUser.HasAccess( accid_DepositCharge_Add ) )	// 12254
			{
				// Starts at the null default; GetAccountKey fills it through the out parameter,
				// and the key is passed on only when that call succeeded.
				int	accountKey					= NullDefault.IntDefault;

				result				+=	GetAccountKey(out accountKey);	

				if(result.IsSuccess)
				{
					result				+=	CallChildApplet(	"Welririx.Billing.AddDepositChargeApplet",
															    new EventDelegate(this.OnPopupClose),
															    new object[]{ accountKey });
				}
				else
				{
					// Reached when GetAccountKey failed; this error is added to the failure
					// already held in result, so the caller gets both.
					result				+=	new Result(	this, 
														CustomCodes.ComponentIsNullFromCompList, 
														ResultSeverity.Error, 
														"Account component is null in OnAddDepositCharge"); 
				}
			}
			else
			{
				result			+=	DisplayMessage(	m_MsgId_NoAccRight, 
													"Adding Deposit Charge");
			}

			return result;
		}
		#endregion

		#region OnClickRevokeBudgetBillingEligibility_Click
		/// <summary>
		/// Asks for confirmation before changing the account's budget billing eligibility, and
		/// picks the prompt from the current BudgetBillingDisallowed flag. A disallowed account
		/// gets the restore prompt wired to RestoreBudgetBillingEligibility; any other account gets
		/// the revoke prompt wired to OnConfirmRevokeBudgetBillingEligibility. The account itself
		/// is changed only in the callback, after the user answers. Without access the method
		/// returns success and shows nothing.
		/// </summary>
		public Result OnClickRevokeRestoreBudgetBillingEligibility()
		{
			var result = Result.Success;

			if (CurrentUser.HasAccess(AccidSetBudgetBillingEligibility))
			{
				IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);

				var msg = string.Empty;
				var title = string.Empty;

				if (account.BudgetBillingDisallowed)
				{
					// Message and title come from localized strings looked up by name; a failed
					// load is merged into result, but the box is still opened.
					result += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref msg, this, "RestoreBudgetBillingEligibility");
					result += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref title, this, "RestoreBudgetBillingEligibilityTitle");
					// Yes/No box sized 500 by 150 with No as the default button, so accepting the
					// default leaves eligibility unchanged.
					result += OpenMessageBox(msg, CmdShowMessageBox.MessageBoxType.YesNo, title, null, 500, 150, false,
						new EventDelegate(this.RestoreBudgetBillingEligibility), CmdShowMessageBox.MessageBoxButton.No);
				}
				else
				{
					result += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref msg, this, "RevokeBudgetBillingEligibility");
					result += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref title, this, "RevokeBudgetBillingEligibilityTitle");
					result += OpenMessageBox(msg, CmdShowMessageBox.MessageBoxType.YesNo, title, null, 500, 150, false,
						new EventDelegate(this.OnConfirmRevokeBudgetBillingEligibility), CmdShowMessageBox.MessageBoxButton.No);
				}
			}

			return result;
		}

		/// <summary>
		/// Callback for the revoke prompt. Only a first argument that converts to "Yes" sets
		/// BudgetBillingDisallowed to true and saves; any other answer returns success with no
		/// change. The viewer is refreshed only after a successful Update, so a failed save leaves
		/// the old display.
		/// </summary>
		public Result OnConfirmRevokeBudgetBillingEligibility(params object[] clickInput)
		{
			var result = Result.Success;

			if (clickInput[0] != null && Converter.CastToString(clickInput[0]).Equals("Yes"))
			{
				// The callback re-reads the account from the component list by
				// m_COMPID_AccountView rather than receiving it from the prompt.
				IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);

				account.BudgetBillingDisallowed = true;
				result += account.Update();

				if (result.IsSuccess)
				{
					result += RefreshAccountInformationViewer(null);
				}
			}

			return result;
		}

		/// <summary>
		/// Mirror of the revoke callback for the restore prompt: a "Yes" answer clears
		/// BudgetBillingDisallowed, saves, and refreshes the viewer on success.
		/// </summary>
		public Result RestoreBudgetBillingEligibility(params object[] clickInput)
		{
			var result = Result.Success;

			if (clickInput[0] != null && Converter.CastToString(clickInput[0]).Equals("Yes"))
			{
				IAccount account = (IAccount)CompList.GetByID(m_COMPID_AccountView);

				account.BudgetBillingDisallowed = false;
				result += account.Update();

				if (result.IsSuccess)
				{
					result += RefreshAccountInformationViewer(null);
				}
			}

			return result;
		}
		#endregion

		#region OnClickBudgetBillingSignup_Click
		/// <summary>
		/// Opens the budget billing signup applet for the current account, with
		/// OnCloseBudgetBillingSignup as its close callback. Unlike the charge handlers, a user
		/// without the signup right gets no message; the method just returns success.
		/// </summary>
		public Result OnClickBudgetBillingSignup()
		{
			Result result = Result.Success;
			int iAccountKey = NullDefault.IntDefault;

			if (CurrentUser.HasAccess(AccidBudgetBillingSignup))
			{
				result += GetAccountKey(out iAccountKey);

				if (result.IsSuccess)
				{
					result += CallChildApplet(m_AppletMoniker_BudgetBillingSignup,
																new EventDelegate(this.OnCloseBudgetBillingSignup),
																new object[] { iAccountKey });
				}
				else
				{
					result += new Result(this,
														CustomCodes.ComponentIsNullFromCompList,
														ResultSeverity.Error,
														"Account component is null in OnAddOneoffCharge");
				}
			}

			return result;
		}
		#endregion

		#region OnViewBudgetBillingHistory_Click
		/// <summary>
		/// Opens the budget billing history applet for the current account with no access check and
		/// a null close callback, so nothing runs here when it closes.
		/// </summary>
		public Result OnClickViewBudgetBillingHistory()
		{
			Result result = Result.Success;
			int iAccountKey = NullDefault.IntDefault;

			result += GetAccountKey(out iAccountKey);

			if (result.IsSuccess)
			{
				result += CallChildApplet(BudgetBillingHistoryAppletMoniker,
																		null,
																		new object[] { iAccountKey });
			}
			else
			{
				result += new Result(this,
													CustomCodes.ComponentIsNullFromCompList,
													ResultSeverity.Error,
													"Account component is null in OnClickViewBudgetBillingHistory");
			}
			return result;
		}
		#endregion

		#region OnAddOneoffCharge_Click
		/// <summary>
		/// Same flow as OnAddDepositCharge, but for one-off charges: check the right, fetch the
		/// account key, open m_AppletMoniker_AddOneoffCharge with OnPopupClose on close.
		/// </summary>
		public Result OnAddOneoffCharge()
		{
			Result				result						= Result.Success;

			if( CurrentUser.HasAccess( accid_OneoffCharge_Add ) )			// 9959
			{
				int					accountKey					= NullDefault.IntDefault;

				result				+=	GetAccountKey(out accountKey);	

				if(result.IsSuccess)
				{
					result				+=	CallChildApplet(	m_AppletMoniker_AddOneoffCharge,
																new EventDelegate(this.OnPopupClose),
																new object[]{ accountKey });
				}
				else
				{
					result				+=	new Result(	this, 
														CustomCodes.ComponentIsNullFromCompList, 
														ResultSeverity.Error, 
														"Account component is null in OnAddOneoffCharge"); 
				}
			}
			else
			{
				result			+=	DisplayMessage(	m_MsgId_NoAccRight, 
													"Adding One-off Charge");
			}

			return result;
		}
		#endregion

		#region RenderDynamicallyTransactions_ExpandOnClick
		/// <summary>
		///  This method invokes the rendering of some parts of the transactions tab with Decorators. Interacting with the DynamicGui,
		///  it handles the display between the Detailed view and the Summarized view.
		/// </summary>
		public Result RenderDynamicallyTransactionsTab()
		{
			Result result = Result.Success;
			// The decorator prefix saved by GetDecoratorAppenderName is put in front of control
			// ids so SwapView addresses the control inside the tab pane; if none was saved, the
			// default string is used as it is.
			string deco = NullDefault.StringDefault;

			if (GetStateValue("DecoratorTabpane") != null)
			{
				deco = (string)GetStateValue("DecoratorTabpane");
			}

			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

			if (oAccount != null)
			{
				// Replaces the uccServiceChargeDetail control with the summary ascx; the label and
				// group-area work below runs only if this swap succeeded.
				result += SwapView(deco + "uccServiceChargeDetail",
										PagePath + "/AccountInformationViewerServiceChargeSummary.ascx");

				if (result.IsSuccess)
				{
					Label oLabelCurrentBill = (Label)FindControl(GetDecoratedName("labelCurrentBill"));

					if (oLabelCurrentBill != null)
					{																
						IBill oCurrentBill = (IBill)CompList.GetByID(m_COMPID_CurrentBill);

						// The Estimated caption is set only when the bill's key is not 1 and the
						// bill is estimated; otherwise the label keeps its current text.
						if (oCurrentBill.BillKey != 1)
						{
							if (oCurrentBill.IsEstimated)
							{
								oLabelCurrentBill.Text = "Current Bill Estimated";
							}
						}
					}

					Label oLabelPriorBill = (Label)FindControl(GetDecoratedName("labelPriorBill"));

					if (oLabelPriorBill != null)
					{
						IBill oPriorBill = (IBill)CompList.GetByID(m_COMPID_PriorBill);

						if (oPriorBill.BillKey != 1)
						{
							if (oPriorBill.IsEstimated)
							{
								oLabelPriorBill.Text = "Prior Bill Estimated";
							}
						}
					}

					// All dynamic sections are built inside gaServiceChargeMain; if that group
					// area is not found, the tab keeps only the swapped control and labels, and
					// result is unchanged.
					GroupArea groupAreaServiceChargeMain = (GroupArea)this.FindControl("gaServiceChargeMain");

					if (groupAreaServiceChargeMain != null)
					{
						DynamicGUI oDynamicGUI = new DynamicGUI(groupAreaServiceChargeMain);

						oDynamicGUI.SetToDefaultParent();			
				
						if (result.IsSuccess)
						{
							oDynamicGUI.SetToDefaultParent();
							result += ShowHideOneoffChargesGrid(oDynamicGUI, oAccount);
						}

						// Render calls move the DynamicGUI parent into group areas they create
						// (RenderOneoffChargesSummary does this), so the parent is reset before
						// each section. Sections run in a fixed order, and each is skipped once an
						// earlier one has failed.
						if (result.IsSuccess)
						{
							oDynamicGUI.SetParent("gaServiceChargeMain");
							result += RenderTradeWastes(oDynamicGUI, oAccount);
						}
		
						if (result.IsSuccess)
						{
							oDynamicGUI.SetParent("gaServiceChargeMain");
							result += ShowHideDepositChargesGrid(oDynamicGUI, oAccount);	
						}

						if (result.IsSuccess)
						{
							oDynamicGUI.SetParent("gaServiceChargeMain");
							result += RenderTransactions(oDynamicGUI, oAccount);
						}

						if (result.IsSuccess)
						{
							oDynamicGUI.SetParent("gaServiceChargeMain");
							result += RenderDepositTransactions(oDynamicGUI, oAccount);
						}		

						// Refunds and budget billing plans render only when the account has at
						// least one, so empty lists add no controls.
						if (result.IsSuccess && oAccount.Refunds.Count > 0)
						{
							oDynamicGUI.SetToDefaultParent();
							result += RenderRefunds(oDynamicGUI, oAccount);			
						}

						if (result.IsSuccess && oAccount.BudgetBillingPlans.Count > 0)
						{
							oDynamicGUI.SetToDefaultParent();	
							result += RenderBudgetBillingPlans(oDynamicGUI, oAccount);
						}
					}
				}
				else
				{
					result	+=	new Result( this, 
											(int)CustomCodes.ControlExpectationFailure,
											ResultSeverity.Error,
											"Unable to Swap ascx AccountInformationViewerServiceChargeDetail in OnClickShowHideOneOffAndDepositChargesGrid()."); 
				}
			}
			else
			{
				result	+=	new Result( this, 
										(int)CustomCodes.ComponentIsNullFromCompList,
										ResultSeverity.Error,
										"Account Object is null from the Component List in OnClickShowHideOneOffAndDepositChargesGrid()."); 
			}

			return result;
		}
		#endregion
		#region RenderOneoffChargesSummary_ExpandOnClick
		/// <summary>
		/// This method handles the render of the summary one-off charges grid. It renders the
		/// one-off charges in a summary fashion. Once the link "Review All One-off Charges" is 
		/// clicked, then the OnClickShowHideOneoffChargesGrid() method is invoked.
		/// </summary>
		public Result RenderOneoffChargesSummary( DynamicGUI objDynamicGUI,
												  IAccount oAccount,
											      DataSet p_OneoffCharge )
		{
			Result oResult								=	Result.Success;
			// The collection is only null-checked here. The rows shown come from p_OneoffCharge,
			// which ShowHideOneoffChargesGrid has loaded before this call.
			IOneoffChargeCollection oOneoffCharges		=	NewComponent(m_Moniker_OneoffChargeCollection, CurrentUser) as IOneoffChargeCollection;			

			if(oOneoffCharges != null)
			{				
				// Vertical group area gaSummaryOneoffCharge holds the whole summary; each row's
				// template is added under it.
				GroupArea oGaSummaryOneoffCharge	= new GroupArea();

				oGaSummaryOneoffCharge.ID						=	"gaSummaryOneoffCharge";
				oGaSummaryOneoffCharge.FollowsRightEdge			=	true;
				oGaSummaryOneoffCharge.LayoutStyle =				GroupArea.AutoLayoutStyle.Vertical;
				objDynamicGUI.AddGroupArea(oGaSummaryOneoffCharge);
				objDynamicGUI.SetParent("gaSummaryOneoffCharge");

				Int32 iCounter = NullDefault.IntDefault;

				try
				{
					// With no rows, the summary still shows the Review All One-Off Charges link
					// after a spacer label sized 348. Its handler OnClickShowHideOneoffChargesGrid
					// flips the expansion flag, so the user can still open the detailed grid.
					if (p_OneoffCharge.Tables[0].Rows.Count == 0)
					{

						objDynamicGUI.AddTextTemplate("lblTemplate1",
														"                                                         {0}{1}",
														700,
														false);
						objDynamicGUI.SetParent("lblTemplate1");

						objDynamicGUI.AddLabel(	"lblSpace_OneoffCharges",
													"&nbsp;",
													"",
													true,
													DynamicGUI.ControlAlignment.right,
													false,
													348,
													"");

						objDynamicGUI.AddLabel( "lblReviewAllOneoffCharges",
													"Review All One-Off Charges",
													"OnClickShowHideOneoffChargesGrid",
													true,
													DynamicGUI.ControlAlignment.right,
													false,
													200,
													"");

					}


					foreach(DataRow oRow in p_OneoffCharge.Tables[0].Rows)
					{

						#region It handles the link available to the summarized view  "Review All One-Off Charges"
						// The link block is built once, on the first row, under its own template
						// ttReviewAllOneoffCharges, so it is added before the row templates.
						if (iCounter == 0)
						{
							oResult +=	objDynamicGUI.AddTextTemplate("ttReviewAllOneoffCharges",
																"                                                         {0}{1}",
																700,
																false);

							if (oResult.IsSuccess)
							{
								objDynamicGUI.SetParent("ttReviewAllOneoffCharges");

							
				
								oResult +=	objDynamicGUI.AddLabel(	"lblSpace_SummaryOneoffChge",
															"&nbsp;",
															"",
															true,
															DynamicGUI.ControlAlignment.right,
															false,
															348,
															"");

								if (oResult.IsSuccess)
								{

									oResult +=	objDynamicGUI.AddLabel( "lblReviewAllOneoffCharges",
																		"Review All One-Off Charges",
																		"OnClickShowHideOneoffChargesGrid",
																		true,
																		DynamicGUI.ControlAlignment.right,
																		false,
																		200,
																		"");
								}
							}					


						}
						#endregion
						#region It handles the appropriate display of values for each record found for the one-off charge.
						// Ids carry the row counter so each row's template and labels are
						// distinct; a counter of 2 gives ttOneoffCharges2, lblAmount2 and
						// lblInfo2.
						string sTextTemplateId	= @"ttOneoffCharges" + iCounter;
						string sLabelId			= @"lblAmount" + iCounter;
						// AMOUNT uses the "C" currency format of the current culture, so 12.5
						// shows as $12.50 under en-US.
						string sLabelText		= Converter.CastToDouble((oRow["AMOUNT"])).ToString("C");
						
						// The line-item label id ends in the charge key, for example
						// lblLineItem_57; OnClickOneoffChargeInfoViewer, set as this label's click
						// handler, reads the key back from the text after the last underscore.
						string lblLineItemKey	= @"lblLineItem_"+ Converter.CastToString(oRow["ONEOFFCHARGEKEY"]);
						string lineItemValue				=	NullDefault.StringDefault;
						lineItemValue = Converter.CastToString(oRow["LINEITEM"]);
						string sInfoId			= @"lblInfo" + iCounter;
						string sInfoText		= @"&nbsp;" + DisplayDate(Convert.ToDateTime(oRow["ChargedDTTM"]));

						// A FULLYPAIDSTAT of "N" marks the charge unpaid; any other value, empty
						// included, is shown as paid.
						if (Converter.CastToString(oRow["FULLYPAIDSTAT"]).Equals("N"))
						{
							sInfoText = sInfoText + " unpaid ";
						}
						else
						{
							sInfoText = sInfoText + " paid";
						}
						#endregion
						#region It is considered the cornerstone of the summarized information for the one-off charges

						// Once any earlier step has failed, the remaining rows add no controls,
						// but the loop still counts them.
						if (oResult.IsSuccess)
						{

							objDynamicGUI.SetParent("gaSummaryOneoffCharge");
							oResult	+=	objDynamicGUI.AddTextTemplate(	sTextTemplateId,
																	"{0}{1}{2}",
																	700,
																	true,
																	"BulletImage.gif");

							if (oResult.IsSuccess)
							{
								// The parent moves to the row template so the amount, the
								// line-item link and the info labels fill its three slots in that
								// order.
								objDynamicGUI.SetParent(sTextTemplateId);

								oResult	+=	objDynamicGUI.AddLabel(	sLabelId,
																	sLabelText + "&nbsp;",
																	NullDefault.StringDefault,
																	true
																);

								if (oResult.IsSuccess)
								{
									oResult	+=	objDynamicGUI.AddLabel(	lblLineItemKey,
																	lineItemValue,
																	"OnClickOneoffChargeInfoViewer",
																	true
																);
								}

								if (oResult.IsSuccess)
								{
									oResult	+=	objDynamicGUI.AddLabel(	sInfoId,
																	"&nbsp;" + sInfoText,
																	NullDefault.StringDefault,
																	true
																);
								}
							}
						}

						#endregion
						iCounter++;

						// The loop stops when the counter reaches 5; counting from 0, that lists
						// at most five charges, and the rest are reached through the Review All
						// link.
						if (iCounter == 5)
						{
							break;
						}
					}
				}
				catch (Exception oException)
				{
					// Any exception while reading rows, such as a missing table or column or a
					// ChargedDTTM that Convert.ToDateTime cannot convert, becomes an error Result
					// instead of propagating.
					oResult	+=	new Result( this, 
											(int)CustomCodes.ControlExpectationFailure,
											ResultSeverity.Error,
											Converter.CastToString(oException.Message) + " in ShowHideOneOffChargesGrid()",
											oException); 
				}

			}
			else
			{
				oResult	+=	new Result( this, 
										(int)CustomCodes.ComponentIsNull,
										ResultSeverity.Error,
										"OneoffCharge Object is null from the Component List in ShowHideOneoffChargesGrid()."); 
			}

			return oResult;
		}
		#endregion
		#region ViewTransactionEntryApplet_OnClickOpen
		public Result OnClickWaiveOrBillNumberOrReinstate()
		{
			Result oResult = Result.Success;
			// Reads the value of the control whose id contains the clicked source id, and that
			// text decides the action; when nothing is found, labelClickLink keeps its default
			// value.
			object oLabelKeyObject = GetControlValueContaining(Converter.CastToString(VContext.SourceID));
			string labelClickLink = NullDefault.StringDefault;

			if ( oLabelKeyObject != null )
			{
				labelClickLink = Converter.CastToString( oLabelKeyObject );
			}

			// The texts Waive and Reinstate only show an Under Construction box; any other text is
			// treated as a bill number.
			if (labelClickLink.Equals("Waive"))
			{
				oResult	+= VisualApplet.OpenMessageBox( "Service Charge", "Under Construction", Page );			
			}
			else if (labelClickLink.Equals("Reinstate"))
			{
				oResult	+= VisualApplet.OpenMessageBox( "Service Charge", "Under Construction", Page );			
			}
			else
			{
				// It's here that the main Bill Info viewer -BillInfoViewerApplet will be invoked.
			
				IBill bill		=	NewComponent("Welririx.Billing.Bill", CurrentUser) as IBill;

				if (bill != null)
				{
					// The clicked text becomes the bill number for GetBillKeyForBillNumber; the
					// bill viewer opens only when the lookup succeeded and found data, so an
					// unknown number opens nothing.
					bill.BillNumber	=	labelClickLink;

					oResult	+= bill.GetBillKeyForBillNumber();

					if (oResult.IsSuccess && !oResult.IsNoDataFound)
					{					
						oResult	+= CallChildApplet(	m_BILLINFOVIEWERAppletMoniker,
													null,
													new Object[]{	bill.BillKey});
					}				
				}
				else
				{
					oResult	+=	new Result( this, (int)CustomCodes.ComponentIsNull, ResultSeverity.Error, 
											"Unable to Create Component for Bill object in OnClickWaiveOrBillNumberOrReinstate().");
				}
			}

			return oResult;
		}
		#endregion
		#region OnClickCDRApplication_Click


		/// <summary>
		/// This method handles the navigation from the Customer application locally to the corresponding CDR applications.
		/// </summary>
		public Result OnClickCDRApplication()
		{
			Result oResult							=	Result.Success;

			string sClickSource						=	VContext.SourceID;

			// Type and key are the second and third underscore-separated parts after the match.
			// For lblCDR_Plan_17 the index is 0, the substring is blCDR_Plan_17, and splitting
			// gives blCDR, Plan and 17, so the planning viewer opens with key 17.
			int iIndex								=	sClickSource.IndexOf("lblCDR_");

			sClickSource							=	sClickSource.Substring(iIndex + 1);

			string[] sKeys							=	sClickSource.Split('_');

			string sCDRType							=	sKeys[1];

			string sCDRKey							=	sKeys[2];

			int iCDRKey								=	Converter.CastToInt(sCDRKey);

			// Each known type opens its own viewer with the key and no close callback; an unknown
			// type hits default and the method returns success without opening anything.
			switch (sCDRType)
			{
				case "Bldg":	
					oResult	+=	CallChildApplet("Welririx.CDR.Building.BldgApplicationViewerApplet",
												null,
												new Object[]{	iCDRKey});
					break;

				case "Plan":
					oResult	+=	CallChildApplet("Welririx.CDR.Planning.PlanApplicationViewerApplet",
												null,
												new Object[]{	iCDRKey});
					break;

				case "Proj":
					oResult	+=	CallChildApplet("Welririx.CDR.Project.ProjApplicationViewerApplet",
												null,
												new Object[]{	iCDRKey});
					break;

				case "BusLic":
					oResult	+=	CallChildApplet("Welririx.CDR.BusinessLicense.LicApplicationViewerApplet",
												null,
												new Object[]{	iCDRKey});
					break;

				case "TradeLic":
					oResult	+=	CallChildApplet("Welririx.CDR.TradeLicense.TradeLicenseViewerApplet",
												null,
												new Object[]{	iCDRKey});
					break;
 
				case "Case":
					oResult	+=	CallChildApplet("Welririx.CDR.CodeEnforcement.CaseViewerApplet",
												null,
												new Object[]{	iCDRKey});
					break; 

				case "Use":
					oResult	+=	CallChildApplet("Welririx.CDR.Use.UseApplicationViewerApplet",
												null,
												new Object[]{	iCDRKey});
					break; 

				default:

					break;
			}

			return oResult;
		}
		#endregion
		#region OnClickDelinquencyHistory_Click
		
		/// <summary>
		/// Handles the Click event generated from one of the links available in the Delinquency History grid.
		/// </summary>
		/// <param name="objDelinquencyHistorykey"></param>
		/// <returns></returns>
	
		public Result OnClickDelinquencyHistory(object objDelinquencyHistorykey)
		{
			
			Result result	=	Result.Success;

			// A null key skips everything and returns success.
			if(objDelinquencyHistorykey != null)
			{
				// The history record is loaded by key. The first linked item with a key above 1 is
				// opened, checked in the order collections, address lien, parcel lien. Each child
				// also gets a fixed string, gcCollectionHistoryKey or gcLienHistoryKey, next to
				// the key.
				IDelinquencyHistory objDelinquencyHistory	= ServerApplication.NewComponent("Welririx.Billing.DelinquencyHistory", base.CurrentUser.UserInfo) as IDelinquencyHistory;
				int delinquencyHistoryKey					= Converter.CastToInt(objDelinquencyHistorykey);
				objDelinquencyHistory.DelinquencyHistoryKey	= delinquencyHistoryKey;
				result										+= objDelinquencyHistory.LoadByKey();

				// A failed load or no data opens nothing; whichever viewer opens has
				// OnPopupCloseAlwaysRefresh as its close callback.
				if(result.IsSuccess && !result.IsNoDataFound)
				{
					if(objDelinquencyHistory.Collections.CollectionsKey > 1)
					{
						CallChildApplet(	"Welririx.Billing.CollectionsInfoViewerApplet", 
											new EventDelegate(this.OnPopupCloseAlwaysRefresh),
											new object[]{objDelinquencyHistory.Collections.CollectionsKey, "gcCollectionHistoryKey"});
					}
					else if(objDelinquencyHistory.AddressLien.LienKey > 1)
					{
						CallChildApplet(	"Welririx.Property.AddressLienInfoViewerApplet", 
										new EventDelegate(this.OnPopupCloseAlwaysRefresh),
										new object[]{objDelinquencyHistory.AddressLien.LienKey, "gcLienHistoryKey"});
					}
					else if(objDelinquencyHistory.ParcelLien.LienKey > 1)
					{
						CallChildApplet(	"Welririx.Property.ParcelLienInfoViewerApplet",
										new EventDelegate(this.OnPopupCloseAlwaysRefresh),
										new object[]{objDelinquencyHistory.ParcelLien.LienKey, "gcLienHistoryKey"});
					}
				}
			}

			return result;
			
		}
		#endregion
		#region OnClickDelinquency_Click
		
		/// <summary>
		/// Handles the Click event generated from one of the links available in the customer delinquency grid.
		/// </summary>
		/// <param name="objDelinquencyHistoryKey"></param>
		/// <returns></returns>
	
		public Result OnClickDelinquency(object objDelinquencyHistoryKey)
		{
			
			Result result	=	Result.Success;

			// Same lookup as OnClickDelinquencyHistory, but on an AccountDelinquency record,
			// passing gcCollectionsKey or gcLienKey instead.
			if(objDelinquencyHistoryKey != null)
			{
				IAccountDelinquency objDelinquency	= ServerApplication.NewComponent("Welririx.Billing.AccountDelinquency", base.CurrentUser.UserInfo) as IAccountDelinquency;
				int delinquencyHistoryKey			= Converter.CastToInt(objDelinquencyHistoryKey);
				objDelinquency.AccountDelinquencyKey= delinquencyHistoryKey;
				result								+= objDelinquency.LoadByKey();

				if(result.IsSuccess && !result.IsNoDataFound)
				{
					if(objDelinquency.Collections.CollectionsKey > 1)
					{
						CallChildApplet(	"Welririx.Billing.CollectionsInfoViewerApplet", 
							new EventDelegate(this.OnPopupCloseAlwaysRefresh),
							new object[]{objDelinquency.Collections.CollectionsKey, "gcCollectionsKey"});
					}
					else if(objDelinquency.AddressLien.LienKey > 1)
					{
						CallChildApplet(	"Welririx.Property.AddressLienInfoViewerApplet", 
							new EventDelegate(this.OnPopupCloseAlwaysRefresh),
							new object[]{objDelinquency.AddressLien.LienKey, "gcLienKey"});
					}
					else if(objDelinquency.ParcelLien.LienKey > 1)
					{
						CallChildApplet(	"Welririx.Property.ParcelLienInfoViewerApplet",
							new EventDelegate(this.OnPopupCloseAlwaysRefresh),
							new object[]{objDelinquency.ParcelLien.LienKey, "gcLienKey"});
					}
				}
			}

			return result;
			
		}
		#endregion

		#region OnClickOneoffChargeInfoViewer_Click
		/// <summary>
		/// Handles the navigation from the Customer applet to the One-off Charge applet specific to certain one-off charge.  It gets
		/// the the exact key from the link available in the customer applet and gets redirected to the One-off Charge applet.
		/// </summary>
		/// <returns></returns>
		public Result OnClickOneoffChargeInfoViewer()
		{
			Result oResult									=	Result.Success;

			String sOneoffChargeInfoViewerKey				=	VContext.SourceID;

			// The key is the text after the last underscore, so any prefix before it is dropped;
			// lblLineItem_57 gives 57. A source id with no underscore shows the No One-off Charge
			// Key Found message, and keys of 1 or less open nothing.
			int iFoundAt									=	sOneoffChargeInfoViewerKey.LastIndexOf("_");

			if ( iFoundAt > -1 )
			{ 
				sOneoffChargeInfoViewerKey					=	sOneoffChargeInfoViewerKey.Substring(iFoundAt+1);
				int iOneoffChargeKey						=	Converter.CastToInt(sOneoffChargeInfoViewerKey);

				if (iOneoffChargeKey > 1)
				{
					oResult	+= CallChildApplet(	"Welririx.Billing.OneoffChargeInfoViewerApplet", 
						new EventDelegate(this.OnPopupCloseAlwaysRefresh),
						new Object[] { iOneoffChargeKey});
				}
			}
			else
			{
				oResult	+= VisualApplet.OpenMessageBox( "One-off Charge", "No One-off Charge Key Found.", Page );
			}

			return oResult;
	
		}
		#endregion
		#region OnClickDepositChargeInfoViewer_Click
		/// <summary>
		/// Handles the navigation from the Customer applet to the deposit charge applet specific to certain deposit charge.  It gets
		/// the the exact key from the link available in the customer applet and gets redirected to the Deposit Charge applet.
		/// </summary>
		/// <returns></returns>
		public Result OnClickDepositChargeInfoViewer()
		{
			Result oResult									=	Result.Success;

			String sDepositChargeInfoViewerKey				=	VContext.SourceID;

			// Same parsing as OnClickOneoffChargeInfoViewer: a key above 1 opens the deposit
			// charge viewer, and a source id without an underscore shows a message instead.
			int iFoundAt									=	sDepositChargeInfoViewerKey.LastIndexOf("_");

			if ( iFoundAt > -1 )
			{ 
				sDepositChargeInfoViewerKey					=	sDepositChargeInfoViewerKey.Substring(iFoundAt+1);
				int iDepositChargeKey						=	Converter.CastToInt(sDepositChargeInfoViewerKey);

				if (iDepositChargeKey > 1)
				{
					oResult	+= CallChildApplet(	"Welririx.Billing.DepositChargeInfoViewerApplet", 
						new EventDelegate(this.OnPopupCloseAlwaysRefresh),
						new Object[] { iDepositChargeKey});
				}
			}
			else
			{
				oResult	+= VisualApplet.OpenMessageBox( "Service Charge", "No Deposit Charge Key Found.", Page );
			}

			return oResult;		
		}
		#endregion		

		#region OnClickShowHideDepositChargeGrid_Click
		/// <summary>
		/// This method handles show hide deposit charge event and transitions between grid.
		/// </summary>
		/// <returns></returns>
		public Result OnClickShowHideDepositChargesGrid()
		{
			Result oResult		 = Result.Success;
			
			
			// The flag is inverted before rendering because ShowHideDepositChargesGrid reads the
			// same state value to choose detail or summary; rendering first would redraw the old
			// view. The whole tab is rebuilt, not just the deposit section.
			bool bIsExpanded = (bool)GetStateValue(m_DepositCharge_Expansion);
			SaveStateValue(m_DepositCharge_Expansion, !bIsExpanded);

			oResult += this.RenderDynamicallyTransactionsTab();

			return oResult;
		}
		#endregion
		#region OnClickShowHideOneoffChargeGrid_Click
		/// <summary>
		/// This method handles show hide one-off charge event and transitions between grid and summary.
		/// </summary>
		/// <returns></returns>
		public Result OnClickShowHideOneoffChargesGrid()
		{
			Result oResult		 = Result.Success;
			
			
			// Same toggle for one-off charges; ShowHideOneoffChargesGrid reads
			// m_OneOffCharge_Expansion during the rebuild.
			bool bIsExpanded = (bool)GetStateValue(m_OneOffCharge_Expansion);
			SaveStateValue(m_OneOffCharge_Expansion, !bIsExpanded);

			oResult += this.RenderDynamicallyTransactionsTab();

			return oResult;
		}
		#endregion
		#region OnClickViewCreditHistory_Click
		/// <summary>
		/// This method handles the view of the credit history.
		/// </summary>
		/// <returns></returns>
		public Result OnClickViewCreditHistory()
		{
			Result oResult		 = Result.Success;
			
			if( CurrentUser.HasAccess(accid_CreditHistory_View) ) // 35596
			{
				string sSourceId			=	VContext.SourceID;
		
				// Without an underscore, LastIndexOf returns -1 and Substring(0) keeps the whole
				// id; with one, x_1234 gives account key 1234. The credit history viewer opens
				// only for keys above 1, with false as a second argument. Users without the right
				// get nothing.
				int iFoundAt				=	sSourceId.LastIndexOf('_');
				sSourceId					=	sSourceId.Substring(iFoundAt + 1);

				int iAccountKey				=	Converter.CastToInt(sSourceId);
		
				if( iAccountKey > 1 )
				{
					oResult	+= CallChildApplet("Welririx.Resources.CreditHistoryInfoviewerApplet", 
											new EventDelegate(this.OnPopupClose), 
											new Object[] { iAccountKey, false});
				}
			}

			return oResult;
		}
		#endregion
		#region Helper Functions

		/// <summary>
		/// Get string from switch statement for a controlled list of possibilities.  Return the enumeration name if 
		/// enumeration has a value which hasn't been accounted for in the switch statement.
		/// </summary>
		/// <param name="status"></param>
		/// <returns></returns>
		private string GetApprovalStatusText(ApprovalStatus status)
		{
			string text = string.Empty;

			switch (status)
			{
				case ApprovalStatus.Submitted:			text = base.LoadLocalString("ApprovalStatusSubmitted");		break;
				case ApprovalStatus.Approved:			text = base.LoadLocalString("ApprovalStatusApproved");		break;				
				case ApprovalStatus.PreApproved:		text = base.LoadLocalString("ApprovalStatusPreApproved");	break;
				case ApprovalStatus.Rejected:			text = base.LoadLocalString("ApprovalStatusRejected");		break;
				// Values outside the four handled cases fall back to the enum name from ToString,
				// so a new status still shows text, though not a localized one.
				default:								text = status.ToString();					break;
					
			}

			return text;
		}




		#region GetDecoratorAppender


		/// <summary>
		/// This method saves the decorator prefix of the client id in the state value "DecoratorTabpane".
		/// </summary>
		/// <returns>
		/// Result.
		/// </returns>
		private Result GetDecoratorAppenderName(string id)
		{
			Result oResult		 = Result.Success;

			// When the id contains the tab panel id, the prefix is the part of
			// labelViewAllBalancesLink's ClientID before that name; a ClientID of
			// tabs_pane1_labelViewAllBalancesLink saves tabs_pane1_.
			// RenderDynamicallyTransactionsTab reads it back to address controls in the pane.
			if(id.Contains(m_TabPanelId))
			{
				Label oLabelviewAllBalancesLink	=	(Label)FindControl("labelViewAllBalancesLink");
				if ( oLabelviewAllBalancesLink != null )
				{
					int foundAt							=	oLabelviewAllBalancesLink.ClientID.IndexOf("labelViewAllBalancesLink");
					// foundAt must be above 0, so a ClientID that starts with the label name, with
					// no prefix, saves nothing and any earlier value stays.
					if ( foundAt > 0 )
					{
						string idMain					=	oLabelviewAllBalancesLink.ClientID.Substring(0, foundAt);
						this.SaveStateValue("DecoratorTabpane",idMain);
					}
				}
			}

			// This check runs whatever the first one found: an id that matches both saves the
			// prefix twice, and the ebCustomer prefix wins. The method returns success in every
			// case.
			if(id.Contains("uccInformationSwap"))
			{
				Label oLabelebCustomer	=	(Label)FindControl("ebCustomer");
				if ( oLabelebCustomer != null )
				{
					int foundAt							=	oLabelebCustomer.ClientID.IndexOf("ebCustomer");
					if ( foundAt > 0 )
					{
						string idMain					=	oLabelebCustomer.ClientID.Substring(0, foundAt);
						this.SaveStateValue("DecoratorTabpane",idMain);
					}
				}
			}

			return oResult;
		}
		#endregion

		#region ShowHideDepositChargeGrids
		/// <summary>
		/// This method handles the transition between the Summary grid and Detailed Grid for Deposit Charges.  It invokes the
		/// methods RenderDepositChargesDetail or RenderDepositChargesSummary depending upon the expansion state
		/// saved for the deposit charges grid.
		/// </summary>
		/// <returns>
		/// Result.
		/// </returns>
		private Result ShowHideDepositChargesGrid(DynamicGUI p_objDynamicGUI, IAccount oAccount)
		{
			Result oResult		 = Result.Success;

			IDepositChargeCollection oDepCollection	=	NewComponent(m_Moniker_DepositChargeCollection, CurrentUser) as IDepositChargeCollection;				

			if(oDepCollection != null)
			{
				if (oResult.IsSuccess)
				{
					// Detail deposit charges for the account are loaded into a new DataSet. With
					// no rows, nothing is rendered, neither detail nor summary.
					oDepCollection.Account = oAccount.AccountKey;
					DataSet ODS = new DataSet();
					oResult	+= oDepCollection.LoadDetailDepositCharges(ref ODS);

					if (oResult.IsSuccess)
					{
						if (ODS.Tables[0].Rows.Count > 0)
						{

							bool bIsExpanded = (bool)GetStateValue(m_DepositCharge_Expansion);

							if (bIsExpanded == true)
							{
								oResult += RenderDepositChargesDetail(p_objDynamicGUI, oAccount, ODS);
							}
							else
							{
								// The summary does not receive the loaded DataSet; only the
								// detailed view uses it.
								oResult += RenderDepositChargesSummary(p_objDynamicGUI, oAccount);
							}
						}
					}
					else
					{
						oResult	+=	new Result( this, 
												(int)CustomCodes.ControlExpectationFailure,
												ResultSeverity.Error,
												"Unable to Load DepositChargeCollection in ShowHideOneDepositChargesGrid()."); 					
					}
				}
			}
			else
			{
				oResult	+=	new Result( this, 
										(int)CustomCodes.ComponentIsNull,
										ResultSeverity.Error,
										"Unable to Create Component for DepositChargeCollection object in ShowHideOneDepositChargesGrid()."); 
			}
			return oResult;
		}

		/// <summary>
		/// This method handles the transition between the Summary grid and Detailed Grid for One off charges.  It invokes the
		/// methods RenderOneoffChargesDetail or RenderOneoffChargesSummary depending upon the expansion state
		/// saved for the one-off charges grid.
		/// </summary>
		/// <returns>
		/// Result.
		/// </returns>
		private Result ShowHideOneoffChargesGrid(DynamicGUI p_objDynamicGUI, IAccount oAccount)
		{
			Result oResult		 = Result.Success;
			
			IOneoffChargeCollection oOneoffCharges	=	NewComponent(m_Moniker_OneoffChargeCollection, CurrentUser) as IOneoffChargeCollection;				

			if(oOneoffCharges != null)
			{				
				if (oResult.IsSuccess)
				{
					oOneoffCharges.Account = oAccount.AccountKey;
					DataSet ODS = new DataSet();
					oResult	+= oOneoffCharges.LoadDetailOneoffCharges(ref ODS);

					if (oResult.IsSuccess)
					{

						// Unlike deposits, one-off charges render even with no rows, so the
						// summary can still offer its Review All link.
						bool bIsExpanded = (bool)GetStateValue(m_OneOffCharge_Expansion);

						if (bIsExpanded == true)
						{
							// The detailed grid and the summary both get the loaded DataSet; the
							// summary lists no more than five of its rows.
							oResult += RenderOneoffChargesDetail(p_objDynamicGUI, oAccount, ODS);
						}
						else
						{
							oResult += RenderOneoffChargesSummary(p_objDynamicGUI, oAccount, ODS);
						}
						
					}
					else
					{
						oResult	+=	new Result( this, 
												(int)CustomCodes.ControlExpectationFailure,
												ResultSeverity.Error,
												"Unable to Load OneoffChargeCollection in ShowHideOneoffChargesGrid()."); 					
					}
				}
			}
			else
			{
				oResult	+=	new Result( this, 
										(int)CustomCodes.ComponentIsNull,
										ResultSeverity.Error,
										"Unable to Create Component for OneoffChargeCollection object in ShowHideOneoffChargesGrid()."); 
			}

			return oResult;
		}
		#endregion


		#endregion
	}
}
