/*
 * Builds the group panels of the account information viewer on a dynamic GUI surface.
 * DisplayGroupsInfo gets the page layout and the account from CompList and swaps the groups user
 * control into place. It then loads the account's services and walks the layout in order, sending
 * each displayed group to its render method and stopping at the first failure. RenderAlerts
 * gathers the account alerts and the identity alerts of the account's responsible parties and
 * drops duplicates by comparing their fields. It then shows one labelled template per alert, plus
 * add and view buttons for users with update access.
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;
using Welririx.Resources;
using Button = Welririx.UI.Web.Controls.Button;

namespace Welririx.Billing
{
	public partial class AccountInformationViewerApplet : Welririx.UI.Web.InfoViewerApplet
	{
		#region Private

		/// <summary>
		/// Displays the groups in Info Viewer
		/// </summary>
		Result DisplayGroupsInfo()
		{
			// Each later step's result is combined into res with +=, and IsSuccess or HasFailed on
			// the combined value decides whether the next step runs.
			Result res = Result.Success;

			GroupArea grpArea = null;

			IAccountPageGroupLayoutCollection accountPageLayout = CompList.GetByID(m_CompID_GroupLayoutCollection) as IAccountPageGroupLayoutCollection;

			IAccount account = CompList.GetByID(m_COMPID_AccountView) as IAccount;

			// The as casts give null when a component is missing or has another type, and either
			// null sends control to the ComponentIsNullFromCompList error at the end.
			if( accountPageLayout != null && account != null )
			{
				// The swap runs before FindControl looks up gaPageGroups further down.
				res += SwapView(GetDecoratedName("uccLeftSideGroups"), PagePath + "/AccountGroupsInformation.ascx");

				DBOperativeCollection dbopService = new DBOperativeCollection();
				DBOperativeCollection uowServiceOther = new DBOperativeCollection();

				// Restricts the service load to services whose account key equals this account's
				// key.
				dbopService.Add<IAccountService>(service => service.Account.AccountKey == account.AccountKey);
				// Sort clause: services with a null StopDttm get 1 and sort first, then the latest
				// stop date, then the latest start date. For example, a service with no stop date,
				// one stopped recently and one stopped long ago load in that order.
				uowServiceOther.Add(new IDOpFreeForm(" case when StopDttm is null then 1 else 0 End DESC , StopDttm DESC, StartDttm DESC"));

				res += account.AccountServices.Load(null, dbopService, uowServiceOther, true, true, MappingScope.DomainFieldOnly);

				// A failed load returns at once and no group is rendered.
				if(res.HasFailed)
				{
					return res;
				}

				// A result that has not failed but is not IsSuccess either also skips rendering
				// and is returned unchanged.
				if( res.IsSuccess )
				{
					grpArea = FindControl(GetDecoratedName("gaPageGroups")) as GroupArea;
					if( grpArea != null )
					{
						grpArea.Width = new Unit(455);
						DynamicGUI dynamicControl = new DynamicGUI( grpArea );

						if( dynamicControl != null )
						{
							// Sets the saved SectionPosition value back to 0 before any group is
							// rendered.
							SaveStateValue("SectionPosition", 0);
							foreach( IAccountPageGroupLayout pageLayout in accountPageLayout )
							{
								if( pageLayout.IsDisplayed )
								{
									// Each group starts from the default parent, so controls are
									// not nested under whatever parent the previous render method
									// left set.
									dynamicControl.SetToDefaultParent();
									// A group name that matches no case renders nothing and the
									// loop goes on.
									switch(pageLayout.GroupName)
									{
										case(m_Alerts):
											res += RenderAlerts(dynamicControl, account);
											break;
										case(m_Account):
											res += RenderAccountStatus(dynamicControl, account);
											break;
										case(m_Bills):
											res += RenderBills(dynamicControl, account);
											break;
										case "Delinquency":
											res += RenderDelinquency(dynamicControl, account);
											break;
										case(m_PendActivity):
											res += RenderPendActivity(dynamicControl, account);
											break;
										case(m_ResolvedActivity):
											res += ResolvedActivity(dynamicControl, account);
											break;
										case(m_Log):
											res += RenderLog(dynamicControl, account);
											break;
									}
									// The first failing group ends the loop, so later groups are
									// not rendered and the failure is returned.
									if( !res.IsSuccess )
									{
										break;
									}
								}
							}
						}
						else
						{
							res = new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Error,
								" DynamicGUI was null in DisplayGroupsInfo().");
						}
					}
					else
					{
						res = new Result(this, CustomCodes.ControlNotFound, ResultSeverity.Error,
							" gaPageGroups not found in DisplayGroupsInfo().");
					}
				}
			}
			else
			{
				res = new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error,
					" IAccountPageGroupLayoutCollectionComponent was null in DisplayGroupsInfo.");
			}
			return res;
		}//DisplayGroupsInfo

		Result RenderAlerts(DynamicGUI p_objDynamicGUI, IAccount oAccount)
		{
			Result	res = Result.Success;

			// This panel item is only configured and added when there is at least one alert to
			// show.
			ipsTilePanelItem grpAlert = new ipsTilePanelItem();			

			IResponsiblePartyLogCollection oRespLogs = ServerApplication.NewComponent("Welririx.Billing.ResponsiblePartyLogCollection", CurrentUser) as IResponsiblePartyLogCollection;
			
			// Starts empty and collects the distinct identity alerts of all responsible parties.
			IIdentityAlertCollection	   oIdAlerts	= ServerApplication.NewComponent("Welririx.Resources.IdentityAlertCollection", CurrentUser) as IIdentityAlertCollection;

			IAccountAlertCollection oAlertSummaries = CompList.GetByID(m_CompID_AccountAlertSummaryCollection) as IAccountAlertCollection;

			// This collection contains Alert records for DefinitionType 'Account'
			if( res.IsSuccess )
			{
				res += oAlertSummaries.Clear();
				if( res.IsSuccess )
				{
					// The shared summary collection is cleared before loading, so only Account
					// definition type summaries for this account are in it.
					res += oAlertSummaries.LoadDefinitionTypeAccountAlertSummary(oAccount.AccountKey, AlertDefinitionType.Account);
				}
			}
			// consolidate DefType 'Account' summaries
			IAccountAlertCollection accAlerts = ServerApplication.NewComponent("Welririx.Billing.AccountAlertCollection", CurrentUser) as IAccountAlertCollection;

			if( accAlerts != null)
			{
				// A summary is added unless accAlerts already holds one equal on appended text,
				// comments, alert type and definition type, code and text. Two identical summaries
				// therefore show once.
				foreach( IAccountAlert oAlertSummary in oAlertSummaries )
				{
					bool foundAccountAlert = false;
					foreach( IAccountAlert oAccountAlert in accAlerts )
					{
						if( oAccountAlert.AppendedAlertText == oAlertSummary.AppendedAlertText &&
							oAccountAlert.Comments == oAlertSummary.Comments &&
							oAccountAlert.AccountAlertType == oAlertSummary.AccountAlertType &&
							oAccountAlert.AlertDefinition.Type == oAlertSummary.AlertDefinition.Type &&
							oAccountAlert.AlertDefinition.Code == oAlertSummary.AlertDefinition.Code &&
							oAccountAlert.AlertDefinition.Text == oAlertSummary.AlertDefinition.Text )
						{
							foundAccountAlert = true;
							break;
						}
					}
					if(!foundAccountAlert)
					{
						accAlerts.Add(oAlertSummary);
					}
				}
			}

			// Get Customer ID Alerts for each Responsible Party Log
			if( oRespLogs != null )
			{
				// Loads the responsible party logs linked to this account's key.
				res += oRespLogs.GetResponsiblePartiesLogForAccount(oAccount.AccountKey);
				if (oRespLogs.Count > 0)
				{
					try
					{
						// Report invalid ID Alerts
						IIdentityAlertCollection oRespLogIdAlertsCol = ServerApplication.NewComponent("Welririx.Resources.IdentityAlertCollection", CurrentUser) as IIdentityAlertCollection;

						foreach (IResponsiblePartyLog oRespLog in oRespLogs)
						{
							oRespLogIdAlertsCol.Clear();
							oRespLogIdAlertsCol.Identity = oRespLog.Identity.IdentityKey;
							oRespLogIdAlertsCol.Load(true);
							if (oRespLogIdAlertsCol.Count > 0)
							{
								foreach (IIdentityAlert oRespLogIdAlert in oRespLogIdAlertsCol)
								{
									if (oRespLogIdAlert.AppendedAlertText != String.Empty)
									{
										// An alert is added only if oIdAlerts has none equal on
										// the same six fields. This keeps an alert shared by
										// several responsible parties from being listed twice.
										bool foundMatchingAlert = false;

										foreach (IIdentityAlert oUnrvldAlert in oIdAlerts)
										{
											if (oRespLogIdAlert.AppendedAlertText == oUnrvldAlert.AppendedAlertText &&
												oRespLogIdAlert.Comments == oUnrvldAlert.Comments &&
												oRespLogIdAlert.AlertType == oUnrvldAlert.AlertType &&
												oRespLogIdAlert.AlertDefinition.Type == oUnrvldAlert.AlertDefinition.Type &&
												oRespLogIdAlert.AlertDefinition.Code == oUnrvldAlert.AlertDefinition.Code &&
												oRespLogIdAlert.AlertDefinition.Text == oUnrvldAlert.AlertDefinition.Text)
											{
												foundMatchingAlert = true;
												break;
											}
										}

										if (!foundMatchingAlert)
										{
											    oIdAlerts.Add(oRespLogIdAlert);
										}
									}
									else
									{
										// Appended text equal to String.Empty goes through the
										// same six-field match before being added.
										bool foundMatchingAlert = false;

										foreach (IIdentityAlert oUnrvldAlert in oIdAlerts)
										{												
											if (oRespLogIdAlert.AppendedAlertText == oUnrvldAlert.AppendedAlertText &&
												oRespLogIdAlert.Comments == oUnrvldAlert.Comments &&
												oRespLogIdAlert.AlertType == oUnrvldAlert.AlertType &&
												oRespLogIdAlert.AlertDefinition.Type == oUnrvldAlert.AlertDefinition.Type &&
												oRespLogIdAlert.AlertDefinition.Code == oUnrvldAlert.AlertDefinition.Code &&
												oRespLogIdAlert.AlertDefinition.Text == oUnrvldAlert.AlertDefinition.Text)
											{
												foundMatchingAlert = true;
												break;
											}
										}

										if (!foundMatchingAlert)
										{
											oIdAlerts.Add(oRespLogIdAlert);
										}

									}//else
								}
							}
						}
					}
					catch (Exception ex)
					{
						// Any exception while gathering identity alerts becomes a severe result
						// with code 4. Because res is then not a success, the display block below
						// is skipped.
						res = new Result(this, 4, ResultSeverity.Severe, ex.Message + " Error in RenderAlerts()");
					}
				}

				// Display All Alerts

				if (res.IsSuccess && (accAlerts.Count > 0 || oIdAlerts.Count > 0))
				{
					// Reached only when gathering succeeded and either collection has entries. The
					// header button IDs listed below match the buttons added at the end.
					grpAlert.ID = "gaAlert";
					grpAlert.Title = m_Alerts;
					grpAlert.IconUrl = "alerts";
					grpAlert.FollowsRightEdge = true;
					grpAlert.HeaderButtonStrings = "btAddAlert,btViewAlert";
					grpAlert.HeaderButtonOffset = 2;
					res += p_objDynamicGUI.AddColorGroupArea(grpAlert);

					if (res.IsSuccess)
					{
						p_objDynamicGUI.SetParent("gaAlert");
						
						// Account Alerts
						foreach (IAccountAlert oAcountAlert in accAlerts)
						{
							if (res.IsSuccess)
							{
								// An account alert is hidden when an identity alert has the same
								// definition key, appended text, comments, definition code and
								// text, so that alert appears only once, in the identity section.
								bool isADuplicateIDAlert = false;

								foreach (IIdentityAlert oIDAlert in oIdAlerts)
								{
									if (oAcountAlert.AlertDefinition.AlertDefnKey == oIDAlert.AlertDefinition.AlertDefnKey &&
										oAcountAlert.AppendedAlertText == oIDAlert.AppendedAlertText &&
										oAcountAlert.Comments == oIDAlert.Comments && 
										oAcountAlert.AlertDefinition.Code == oIDAlert.AlertDefinition.Code &&
										oAcountAlert.AlertDefinition.Text == oIDAlert.AlertDefinition.Text)
									{
										isADuplicateIDAlert = true;
										break;
									}
								}

								if (!isADuplicateIDAlert)
								{
									// Template and label IDs include the alert key, which keeps
									// them unique per alert within the page.
									string ttTemplateControlId = "ttAlert_" + oAcountAlert.AccountAlertKey.ToString();

									p_objDynamicGUI.SetParent("gaAlert");

									// The "{0}{1}" template takes two labels: the definition text,
									// then the appended comment.
									res += p_objDynamicGUI.AddTextTemplate(ttTemplateControlId, "{0}{1}",
																		   m_TxtTemplate_Width, true, AlertIcon);
									if (res.IsSuccess)
									{
										// ALERT DEFINITION TEXT
										string lblAlertText = oAcountAlert.AlertDefinition.Text.Trim();

										p_objDynamicGUI.SetParent(ttTemplateControlId);
										res += p_objDynamicGUI.AddLabel(
											"lblAlert_" + oAcountAlert.AccountAlertKey.ToString(), lblAlertText,
											string.Empty, true);

										// ALERT COMMENTS
										lblAlertText = string.Empty;

										if (!oAcountAlert.AppendedAlertText.Equals(string.Empty) && res.IsSuccess)
										{
											lblAlertText = " - " + oAcountAlert.AppendedAlertText.Trim();
										}

										res += p_objDynamicGUI.AddLabel(
											"lblAlertAppText_" + oAcountAlert.AccountAlertKey.ToString(), lblAlertText,
											string.Empty, true);
									}
								}
							}
							else
							{
								break;
							}
						}

						//ID Alerts
						if (res.IsSuccess && oIdAlerts.Count > 0)
						{
							foreach (IIdentityAlert oAlert in oIdAlerts)
							{
								// Expire functionality
								if (oAlert.ExpireDate.CompareTo(NullDefault.DateTimeDefault) != 0 &&
									oAlert.ExpireDate.Date <= DateTime.Today.Date)
								{
									continue;
								}

								// Pending functionality
								if (oAlert.EffectiveDate.CompareTo(NullDefault.DateTimeDefault) != 0 &&
									oAlert.EffectiveDate.Date > DateTime.Today.Date)
								{
									continue;
								}

								string ttTemplateControlId = "ttIdAlert_" + oAlert.IdentityAlertKey.ToString();

								p_objDynamicGUI.SetParent("gaAlert");

								// Identity alert templates use the full width constant, while
								// account alert templates use m_TxtTemplate_Width.
								res += p_objDynamicGUI.AddTextTemplate(ttTemplateControlId, "{0}{1}", m_TxtTemplate_FullWidth,
																	   true, AlertIcon);
								if (res.IsSuccess)
								{
									// ALERT DEFINITION TEXT
									string lblAlertText = oAlert.AlertDefinition.Text.Trim();

									p_objDynamicGUI.SetParent(ttTemplateControlId);
									
									res += p_objDynamicGUI.AddLabel(
										"lblIdAlert_" + oAlert.IdentityAlertKey.ToString(), lblAlertText, string.Empty, true);

									// ALERT COMMENTS
									lblAlertText = string.Empty;

									if (!oAlert.AppendedAlertText.Equals(string.Empty) && res.IsSuccess)
									{
										lblAlertText = " - " + oAlert.AppendedAlertText.Trim();
									}

									res += p_objDynamicGUI.AddLabel(
										"lblIdAlertAppText_" + oAlert.IdentityAlertKey.ToString(), lblAlertText,
										string.Empty, true);
								}
								// Stops at the first failing alert, so no later identity alerts
								// are drawn.
								if (!res.IsSuccess)
								{
									break;
								}

							}
						}

						// Both buttons are added only for users with the
						// accid_ManageAccount_Update right. Their IDs match the header button list
						// set on the panel.
						if(res.IsSuccess && CurrentUser.HasAccess(accid_ManageAccount_Update))
						{
							if(res.IsSuccess)
							{
								Button btAddAlert		= new Button();

								btAddAlert.ID			= "btAddAlert";
								btAddAlert.DownImageUrl = "Billing\\Add_pressed.gif";
								btAddAlert.OverImageUrl = "Billing\\Add_mouseover.gif";
								btAddAlert.UpImageUrl	= "Billing\\Add.gif";
								btAddAlert.ToolTip = "Add alert to this account";
								// ClickRuleId names the rule run on click, OnClickAddAlert here
								// and OnClickViewAccountAlerts for the view button.
								btAddAlert.ClickRuleId	= "OnClickAddAlert";
								p_objDynamicGUI.SetParent("gaAlert");
								res			  += p_objDynamicGUI.AddButton(btAddAlert);
							}
							if(res.IsSuccess)
							{
								Button	btViewAlert	 = new Button();

								btViewAlert.ID		 = "btViewAlert";
								btViewAlert.DownImageUrl = "Billing\\Display_pressed.gif";
								btViewAlert.OverImageUrl = "Billing\\Display_mouseover.gif";
								btViewAlert.UpImageUrl	 = "Billing\\Display.gif";
								btViewAlert.ToolTip = "View all alerts on this account";
								btViewAlert.ClickRuleId	 = "OnClickViewAccountAlerts";
								p_objDynamicGUI.SetParent("gaAlert");
								res			  += p_objDynamicGUI.AddButton(btViewAlert);
							}
						}
					} // add column area
				} // count > 0
			} // null
			else
			{
				// When the responsible party log component cannot be created, the method returns
				// this error and displays no alerts, not even account alerts.
				res = new Result(this, CustomCodes.ComponentIsNull, ResultSeverity.Error,
					" oRespLogs was null in RenderAlerts().");
			}
			return res;
		} // RenderAlerts 

		#endregion Private
	}
}
