/*
 * Builds two tiles of the account viewer: a log tile and a licenses/permits/cases tile. Each
 * method reads the shared "SectionPosition" state counter, increments it, saves it back and casts
 * it to the tile's title bar colour, so the order in which the sections render sets their colours.
 * RenderLog resolves query settings from the user's saved preference string or from defaults,
 * loads the account's recent logs, and lists one bulleted label per log with optional Add/View
 * buttons. RenderCDRPermitsLicenses reads closed and open application DataSets already held in
 * state and lists their rows by type, closed before open. Every GUI call's Result is folded into
 * one accumulated Result, and IsSuccess checks gate the later steps.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core.Prefs;
using System.Data;
using System.Web.SessionState;
using System.Transactions;
using System.Web;
namespace Welririx.Billing
{
	/// <summary> 
	/// Details of Account Information Viewer Applet. 
	/// </summary>
	public partial class AccountInformationViewerApplet : InfoViewerApplet
	{
		/// <summary>
		/// Render Log.
		/// </summary>
        private Result RenderLog(DynamicGUI p_objDynamicGUI, IAccount oAccount)
		{
			// Starts as success. Each GUI or data call below is added in with +=, and the
			// IsSuccess checks test this combined value rather than the last call alone.
			Result l_Result  = Result.Success;
			// The counter is advanced and saved before the null check and before anything is
			// rendered. The next section's colour therefore moves on even when this tile is not
			// shown. Example: a stored value of 2 becomes 3, this tile gets (TitleBarColor)3, and
			// the next section starts from 3.
			int l_iCount = (int)GetStateValue("SectionPosition");
			l_iCount++;
			this.SaveStateValue("SectionPosition",l_iCount);
			// Render the component
            ILogCollection oLogCollection = (ILogCollection)CompList.GetByID(m_CompID_LogCollection);
			// If the component list has no log collection, nothing is rendered and an error Result
			// with ComponentIsNullFromCompList is added instead.
			if (oLogCollection != null)
			{
                // A new preferences object is created on each render. Only its Option3/Value3 and
                // Option4/Value4 members are used below, to shape the log query.
                IMapDefaultPreferences oMapDefaultPreferences = ServerApplication.NewComponent("Welririx.Billing.MapDefaultPreferences", CurrentUser) as IMapDefaultPreferences;
				
				// The saved preference is a comma-separated string. Entry 0 = "Y" selects the
				// saved values, entries 5/6 give Option3/Value3 and entries 7/8 give
				// Option4/Value4, so that path needs at least nine entries. Example:
				// "Y,a,b,c,d,Y,30,N,0" gives Option3 true, Value3 30, Option4 false and Value4 0.
				// A null string or any first entry other than "Y" falls back to
				// LoadDefaultPreferences.
				string preferencesStr = (string)CurrentUser.Preferences.Get("Billing","MAP","LoadPreferences");
				
				if(preferencesStr != null)
				{
					string[] strArr = preferencesStr.Split(',');
					if(strArr[0] == "Y")
					{
						// Each value entry is converted only when its flag entry is exactly "Y".
						// Otherwise the value is forced to 0 and the number entry is ignored.
						oMapDefaultPreferences.Option3 = (strArr[5].ToString() == "Y");
						oMapDefaultPreferences.Value3 = (strArr[5].ToString() == "Y") ? Converter.ConvertToInt32(strArr[6]) : 0;
						
						oMapDefaultPreferences.Option4 = (strArr[7].ToString() == "Y");
						oMapDefaultPreferences.Value4 = (strArr[7].ToString() == "Y") ? Converter.ConvertToInt32(strArr[8]) : 0;
					}
					else
						oMapDefaultPreferences.LoadDefaultPreferences();
				}
				else
					oMapDefaultPreferences.LoadDefaultPreferences();

				// Value4 becomes the record cap. On the saved-preference path, an "N" at entry 7
				// makes this 0, so the collection decides what a zero cap means.
				oLogCollection.MaxRecords = oMapDefaultPreferences.Value4;
				// The fetch is keyed by the account and shaped by Option3/Value3. Its Result joins
				// l_Result and decides, together with Count, whether a tile appears.
				l_Result += oLogCollection.GetRecentLogs(oAccount.AccountKey,oMapDefaultPreferences.Option3, oMapDefaultPreferences.Value3);
				// Auto paging is switched off before the collection is enumerated below, and is
				// switched back on after the foreach.
				oLogCollection.DisableAutoPage();
				
				// With zero logs, or a failed fetch, no tile and no buttons are added, and the
				// accumulated Result is returned unchanged.
				if (l_Result.IsSuccess && oLogCollection.Count>0)
				{
					// The area's ID "gaLog" is the parent name reused for every log template and
					// for both buttons. Changing it here means changing every SetParent("gaLog")
					// below.
					ColorGroupArea cg = new ipsTilePanelItem();
					cg.ID = "gaLog";
					cg.Title = m_Log;
					cg.FollowsRightEdge = true;

					cg.IconUrl = "log";
					// Uses the counter value computed at the top of the method, so the colour
					// follows the section's render position.
					cg.TitleColor= (ColorGroupArea.TitleBarColor)l_iCount;
					// Lists the IDs of the two buttons created further down. These names must
					// match the Button IDs assigned there.
					cg.HeaderButtonStrings = "btAddLog,btViewLog";
					l_Result += p_objDynamicGUI.AddColorGroupArea(cg);
                
					if (l_Result.IsSuccess)
					{
						// The parent is reset to "gaLog" on every pass. The previous pass left the
						// parent pointing at that log's own text template.
						foreach (ILog log in oLogCollection)
						{
							p_objDynamicGUI.SetParent("gaLog");
							if (l_Result.IsSuccess)
							{
								// The text is built from the from-date and the to-date (each only
								// when not NullDefault.DateTimeDefault), then one description:
								// Comments, else Type.Description, else Type.Code. Example: no
								// from-date, a to-date, empty Comments and a description "Note"
								// give " to <date> Note" with a leading space.
								string logComment = string.Empty;
								if (log.LogFromDate.CompareTo(NullDefault.DateTimeDefault) != 0)
								{
									logComment += log.LogFromDate.ToShortDateString();
								}
								if (log.LogToDate.CompareTo(NullDefault.DateTimeDefault) != 0)
								{
									logComment = logComment + " to " + log.LogToDate.ToShortDateString();
								}
								// Comments take priority. The type description is used only when
								// Comments equals NullDefault.StringDefault, and the type code
								// only when the description is also that default.
								if (log.Comments.CompareTo(NullDefault.StringDefault) != 0)
								{
									logComment = logComment + " " + log.Comments.ToString();
								}
								else if (log.Type.Description.CompareTo(NullDefault.StringDefault) != 0)
								{
									logComment = logComment + " " + log.Type.Description.ToString();
								}
								else
								{
									logComment = logComment + " " + log.Type.Code.ToString();
								}
								// The template ID is built from LogKey, so each log gets its own
								// "ttLog_" container. Its single "{0}" slot is filled by the label
								// added as its child just after.
								l_Result += p_objDynamicGUI.AddTextTemplate("ttLog_" + log.LogKey.ToString(), "{0}",m_TxtTemplate_FullWidth, true, "BulletImage.gif");
								if (l_Result.IsSuccess)
								{
									// The label must be added under its own template, so the
									// parent is switched to that template before AddLabel.
									p_objDynamicGUI.SetParent("ttLog_" + log.LogKey.ToString());
									l_Result += p_objDynamicGUI.AddLabel("lblLog_" + log.LogKey.ToString(), logComment, string.Empty,true);                            
								}
							}                        
						}
						// Re-enables the auto paging that was switched off before the loop. This
						// happens only on the path where the tile was added successfully.
						oLogCollection.EnableAutoPage();
					}
					// The buttons depend on the update right for account management. Without it,
					// the tile still lists logs but shows no Add/View buttons.
					if (CurrentUser.HasAccess(accid_ManageAccount_Update)) // if user is having rights to any of the functions in account mangement applet
					{					
						if (l_Result.IsSuccess)
						{
							// The button ID matches the "btAddLog" entry in the tile's
							// HeaderButtonStrings. ClickRuleId names the rule run when the button
							// is clicked.
							Button btAddLog = new Button();
                            btAddLog.ID = "btAddLog";
							btAddLog.DownImageUrl = @"Billing\Add_pressed.gif";
							btAddLog.OverImageUrl = @"Billing\Add_mouseover.gif";
							btAddLog.UpImageUrl = @"Billing\Add.gif";
							btAddLog.ButtonText = "Add log to this account";
							btAddLog.ClickRuleId = "OnClickAddLog";
							// The parent is set back to the tile, because the last log iteration
							// left it on a log template.
							p_objDynamicGUI.SetParent("gaLog");
							l_Result += p_objDynamicGUI.AddButton(btAddLog);
						}
						if (l_Result.IsSuccess)
						{
							// Built like the Add button: the ID matches "btViewLog" in
							// HeaderButtonStrings and uses its own click rule and images.
							Button btViewLog = new Button();
                            btViewLog.ID = "btViewLog";
							btViewLog.DownImageUrl = @"Billing\Display_pressed.gif";
							btViewLog.OverImageUrl = @"Billing\Display_mouseover.gif";
							btViewLog.UpImageUrl = @"Billing\Display.gif";
							btViewLog.ButtonText = "View all logs for this account";
							btViewLog.ClickRuleId = "OnClickViewLogs";
							p_objDynamicGUI.SetParent("gaLog");                            
							l_Result += p_objDynamicGUI.AddButton(btViewLog);
						}
					}
				}
				
				// This return covers the found-collection path, whether or not a tile was added.
				return l_Result;
			}
			else
			{
                // The only error this method creates itself. The Result is tagged with this applet
                // as its source.
                l_Result += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Log Collection component is null in RenderLog()");
			}		
			return l_Result;
		}

		/// <summary>
		/// Lists the account's closed and open applications, licenses and cases in one tile. The
		/// data comes from DataSets held in state, and seven per-type count arrays decide which
		/// tables are read; index 1 pairs with the closed DataSet and index 0 with the open one.
		/// Each row becomes a bulleted "{0}{1}" template holding a clickable number label and a
		/// date label. The type decides the title prefix, the key column and the date column used.
		/// </summary>
		private Result RenderCDRPermitsLicenses(DynamicGUI p_objDynamicGUI)
		{
			Result l_Result = Result.Success;

			// As in RenderLog, the counter advances even when the tile ends up hidden, so later
			// sections keep their position-based colours.
			int sectionPosition = (int)GetStateValue("SectionPosition");
			sectionPosition++;
			this.SaveStateValue("SectionPosition", sectionPosition);

			// Render the tile
			ColorGroupArea cg = new ipsTilePanelItem();

			// The tile is shown only when the CDR billing server license is purchased and at least
			// one of the fourteen counts is above zero. These are the closed (index 1) and open
			// (index 0) counts for seven application types.
			bool checkAccess = false;
			if (l_Result.IsSuccess)
			{
				//Check if new license is purchased.
                if (CurrentUser.HasPurchasedServerLicense(CDRBillingLicense))
				{
					// check to see if any tiles need to be rendered
					if (CDRBldgApplCounts[1] > 0
						|| CDRBusLicApplCounts[1] > 0
						|| CDRCaseApplCounts[1] > 0
						|| CDRPlanApplCounts[1] > 0
						|| CDRPojApplCounts[1] > 0
						|| CDRTradeLicApplCounts[1] > 0
						|| CDRUseApplCounts[1] > 0
						|| CDRBldgApplCounts[0] > 0
						|| CDRBusLicApplCounts[0] > 0
						|| CDRCaseApplCounts[0] > 0
						|| CDRPlanApplCounts[0] > 0
						|| CDRPojApplCounts[0] > 0
						|| CDRTradeLicApplCounts[0] > 0
						|| CDRUseApplCounts[0] > 0)
						checkAccess = true;
					else
						checkAccess = false;
				}
			}

			// When checkAccess is false, nothing is added and l_Result is returned still holding
			// Result.Success.
			if (checkAccess)
			{
				cg.ID = "gaCDRPermitsLicenses";
				cg.Title = "Licenses/Permits/Cases";
				cg.TitleColor = (ColorGroupArea.TitleBarColor)sectionPosition;
				cg.FollowsRightEdge = true;
				cg.IconUrl = "case";
				// Unlike the log tile, this tile gets a fixed pixel width taken from
				// m_SummaryTab_RightWidth.
				cg.Width = System.Web.UI.WebControls.Unit.Pixel(m_SummaryTab_RightWidth);
				l_Result += p_objDynamicGUI.AddColorGroupArea(cg);
				if (l_Result.IsSuccess)
				{
					//! Get the applications for the account
					DataSet closedCDRApplDS = new DataSet();
					// The closed applications come from the DataSet stored in state under
					// m_ClosedCDRAppl_ds. Its tables are looked up by name, such as "CDRBuilding",
					// in the blocks below.
					closedCDRApplDS = (DataSet)GetStateValue(m_ClosedCDRAppl_ds);
					DataTable applTable = new DataTable();

					DataSet openCDRApplDS = new DataSet();
					// The open applications come from a separate state DataSet, m_OpenCDRAppl_ds,
					// whose tables use the same names as the closed one.
					openCDRApplDS = (DataSet)GetStateValue(m_OpenCDRAppl_ds);
					DataTable openApplTable = new DataTable();

					// building closed applications
					if (CDRBldgApplCounts[1] > 0)
					{
						// The count only decides whether this table is read at all. Once it is
						// positive, every row in the table is rendered.
						applTable = closedCDRApplDS.Tables["CDRBuilding"];

						foreach (DataRow row in applTable.Rows)
						{
							// The tile name and date text are reset on each row, so a row without
							// a date gets an empty date label rather than the previous row's text.
							string tileName = string.Empty;
							string issuedDateFormat = string.Empty;

							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							// Closed building rows use the "ttCDR_Bldg_" prefix plus APBLDGKEY as
							// the container ID. The two slots of "{0}{1}" are filled by the number
							// label and then the date label.
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDR_Bldg_" + row["APBLDGKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								tileName = "Building Application " + row["APNO"].ToString();
								p_objDynamicGUI.SetParent("ttCDR_Bldg_" + row["APBLDGKEY"].ToString());
								// The number label carries the "OnClickCDRApplication" rule, which
								// makes the application number clickable. The date label passes
								// string.Empty instead.
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Bldg_" + row["APBLDGKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								// The column is cast to DateTime only when its text differs from
								// NullDefault.StringDefault. The date label is added either way.
								if (row["ISSDTTM"].ToString() != NullDefault.StringDefault)
								{
									// The leading &nbsp; keeps a space between the number link and
									// the date in the HTML output.
									issuedDateFormat = "&nbsp;issued " + DisplayDate((DateTime)row["ISSDTTM"]);
								}
								// The parent must point at this row's template again, because the
								// label call leaves the parent choice to this caller.
								p_objDynamicGUI.SetParent("ttCDR_Bldg_" + row["APBLDGKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Bldg_IssuedDateTime" + row["APBLDGKEY"].ToString(), issuedDateFormat, string.Empty, true);
							}
						}
					}

					// building opened applications

					if (CDRBldgApplCounts[0] > 0)
					{
						// Open rows for the same type come from the open DataSet. They are shown
						// with the applied date (APDTTM) instead of the issued date.
						applTable = openCDRApplDS.Tables["CDRBuilding"];

						foreach (DataRow row in applTable.Rows)
						{
							string tileName = string.Empty;
							string appliedDateFormat = string.Empty;

							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							// The "ttCDROpened_" prefix keeps these template IDs apart from
							// closed-row templates that share the same APBLDGKEY value.
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDROpened_Bldg_" + row["APBLDGKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								tileName = "Building Application " + row["APNO"].ToString();
								p_objDynamicGUI.SetParent("ttCDROpened_Bldg_" + row["APBLDGKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Bldg_" + row["APBLDGKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								if (row["APDTTM"].ToString() != NullDefault.StringDefault)
								{
									appliedDateFormat = "&nbsp;applied " + DisplayDate((DateTime)row["APDTTM"]);
								}
								p_objDynamicGUI.SetParent("ttCDROpened_Bldg_" + row["APBLDGKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDROpened_Bldg_ApplDateTime" + row["APBLDGKEY"].ToString(), appliedDateFormat, string.Empty, true);
							}
						}
					}

					// planning closed applications

					if (CDRPlanApplCounts[1] > 0)
					{
						// Planning rows are keyed by APPLANKEY. Closed rows show the approved date
						// from APRVDTTM.
						applTable = closedCDRApplDS.Tables["CDRPlanning"];

						foreach (DataRow row in applTable.Rows)
						{
							string tileName = string.Empty;
							string approvedDateFormat = string.Empty;

							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDR_Plan_" + row["APPLANKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								tileName = "Planning Application " + row["APNO"].ToString();
								p_objDynamicGUI.SetParent("ttCDR_Plan_" + row["APPLANKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Plan_" + row["APPLANKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								if (row["APRVDTTM"].ToString() != NullDefault.StringDefault)
								{
									approvedDateFormat = "&nbsp;approved " + DisplayDate((DateTime)row["APRVDTTM"]);
								}
								p_objDynamicGUI.SetParent("ttCDR_Plan_" + row["APPLANKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Plan_ApprDateTime" + row["APPLANKEY"].ToString(), approvedDateFormat, string.Empty, true);
							}
						}
					}

					// planning opened applications

					if (CDRPlanApplCounts[0] > 0)
					{
						// Open planning rows show the applied date from APDTTM under the
						// "ttCDROpened_Plan_" prefix.
						applTable = openCDRApplDS.Tables["CDRPlanning"];

						foreach (DataRow row in applTable.Rows)
						{
							string tileName = string.Empty;
							string appliedDateFormat = string.Empty;

							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDROpened_Plan_" + row["APPLANKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								tileName = "Planning Application " + row["APNO"].ToString();
								p_objDynamicGUI.SetParent("ttCDROpened_Plan_" + row["APPLANKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Plan_" + row["APPLANKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								if (row["APDTTM"].ToString() != NullDefault.StringDefault)
								{
									appliedDateFormat = "&nbsp;applied " + DisplayDate((DateTime)row["APDTTM"]);
								}
								p_objDynamicGUI.SetParent("ttCDROpened_Plan_" + row["APPLANKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDROpened_Plan_ApplDateTime" + row["APPLANKEY"].ToString(), appliedDateFormat, string.Empty, true);
							}
						}
					}

					// project closed applications

					if (CDRPojApplCounts[1] > 0)
					{
						// Project rows are keyed by APPROJKEY. Closed rows show the approved date
						// (APRVDTTM), following the planning pattern.
						applTable = closedCDRApplDS.Tables["CDRProject"];

						foreach (DataRow row in applTable.Rows)
						{
							string tileName = string.Empty;
							string approvedDateFormat = string.Empty;

							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDR_Proj_" + row["APPROJKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								tileName = "Project Application " + row["APNO"].ToString();
								p_objDynamicGUI.SetParent("ttCDR_Proj_" + row["APPROJKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Proj_" + row["APPROJKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								if (row["APRVDTTM"].ToString() != NullDefault.StringDefault)
								{
									approvedDateFormat = "&nbsp;approved " + DisplayDate((DateTime)row["APRVDTTM"]);
								}
								p_objDynamicGUI.SetParent("ttCDR_Proj_" + row["APPROJKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Proj_ApprDateTime" + row["APPROJKEY"].ToString(), approvedDateFormat, string.Empty, true);
							}
						}
					}

					// project opened applications

					if (CDRPojApplCounts[0] > 0)
					{
						// Open project rows show the applied date from APDTTM.
						applTable = openCDRApplDS.Tables["CDRProject"];

						foreach (DataRow row in applTable.Rows)
						{
							string tileName = string.Empty;
							string appliedDateFormat = string.Empty;

							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDROpened_Proj_" + row["APPROJKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								tileName = "Project Application " + row["APNO"].ToString();
								p_objDynamicGUI.SetParent("ttCDROpened_Proj_" + row["APPROJKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Proj_" + row["APPROJKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								if (row["APDTTM"].ToString() != NullDefault.StringDefault)
								{
									appliedDateFormat = "&nbsp;applied " + DisplayDate((DateTime)row["APDTTM"]);
								}
								p_objDynamicGUI.SetParent("ttCDROpened_Proj_" + row["APPROJKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDROpened_Proj_ApplDateTime" + row["APPROJKEY"].ToString(), appliedDateFormat, string.Empty, true);
							}
						}
					}

					// code enforcement closed applications

					if (CDRCaseApplCounts[1] > 0)
					{
						// Code-enforcement rows are titled "Case" plus APNO and keyed by
						// APCASEKEY. Closed rows show the resolved date from RESDTTM.
						applTable = closedCDRApplDS.Tables["CDRCodeEnforcement"];

						foreach (DataRow row in applTable.Rows)
						{
							string tileName = string.Empty;
							string resolvedDateFormat = string.Empty;

							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDR_Case_" + row["APCASEKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								tileName = "Case " + row["APNO"].ToString();
								p_objDynamicGUI.SetParent("ttCDR_Case_" + row["APCASEKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Case_" + row["APCASEKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								if (row["RESDTTM"].ToString() != NullDefault.StringDefault)
								{
									resolvedDateFormat = "&nbsp;resolved " + DisplayDate((DateTime)row["RESDTTM"]);
								}
								p_objDynamicGUI.SetParent("ttCDR_Case_" + row["APCASEKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Case_ResDateTime" + row["APCASEKEY"].ToString(), resolvedDateFormat, string.Empty, true);
							}
						}
					}

					// code enforcement opened applications

					if (CDRCaseApplCounts[0] > 0)
					{
						// Open case rows show the opened date from CASEDTTM rather than APDTTM.
						applTable = openCDRApplDS.Tables["CDRCodeEnforcement"];

						foreach (DataRow row in applTable.Rows)
						{
							string tileName = string.Empty;
							string openedDateFormat = string.Empty;

							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDROpened_Case_" + row["APCASEKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								tileName = "Case " + row["APNO"].ToString();
								p_objDynamicGUI.SetParent("ttCDROpened_Case_" + row["APCASEKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Case_" + row["APCASEKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								if (row["CASEDTTM"].ToString() != NullDefault.StringDefault)
								{
									openedDateFormat = "&nbsp;opened " + DisplayDate((DateTime)row["CASEDTTM"]);
								}
								p_objDynamicGUI.SetParent("ttCDROpened_Case_" + row["APCASEKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDROpened_Case_ApplDateTime" + row["APCASEKEY"].ToString(), openedDateFormat, string.Empty, true);
							}
						}
					}

					// business license closed applications

					if (CDRBusLicApplCounts[1] > 0)
					{
						// Business license rows take their title from LICENSENO instead of APNO
						// and are keyed by APLICKEY. Closed rows show the issued date (ISSDTTM).
						applTable = closedCDRApplDS.Tables["CDRBusinessLicense"];

						foreach (DataRow row in applTable.Rows)
						{
							string tileName = string.Empty;
							string issuedDateFormat = string.Empty;
                            
							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDR_BusLic_" + row["APLICKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								// Licenses are labelled by license number, so a row needs a
								// LICENSENO column rather than APNO.
								tileName = "License " + row["LICENSENO"].ToString();
								p_objDynamicGUI.SetParent("ttCDR_BusLic_" + row["APLICKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_BusLic_" + row["APLICKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								if (row["ISSDTTM"].ToString() != NullDefault.StringDefault)
								{
									issuedDateFormat = "&nbsp;issued " + DisplayDate((DateTime)row["ISSDTTM"]);
								}
								p_objDynamicGUI.SetParent("ttCDR_BusLic_" + row["APLICKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_BusLic_ApplDateTime" + row["APLICKEY"].ToString(), issuedDateFormat, string.Empty, true);
							}
						}
					}

					// business license opened applications

					if (CDRBusLicApplCounts[0] > 0)
					{
						// Open business license rows show LICENSEDTTM with the word "applied".
						applTable = openCDRApplDS.Tables["CDRBusinessLicense"];

						foreach (DataRow row in applTable.Rows)
						{
							string tileName = string.Empty;
							string appliedDateFormat = string.Empty;

							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDROpened_BusLic_" + row["APLICKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								tileName = "License " + row["LICENSENO"].ToString();
								p_objDynamicGUI.SetParent("ttCDROpened_BusLic_" + row["APLICKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_BusLic_" + row["APLICKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								if (row["LICENSEDTTM"].ToString() != NullDefault.StringDefault)
								{
									appliedDateFormat = "&nbsp;applied " + DisplayDate((DateTime)row["LICENSEDTTM"]);
								}
								p_objDynamicGUI.SetParent("ttCDROpened_BusLic_" + row["APLICKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDROpened_BusLic_ApplDateTime" + row["APLICKEY"].ToString(), appliedDateFormat, string.Empty, true);
							}
						}
					}

					// trade license closed applications

					if (CDRTradeLicApplCounts[1] > 0)
					{
						// Trade license rows are keyed by APTRADEKEY and also titled from
						// LICENSENO. Closed rows show the issued date.
						applTable = closedCDRApplDS.Tables["CDRTradeLicense"];

						foreach (DataRow row in applTable.Rows)
						{
							string tileName = string.Empty;
							string issuedDateFormat = string.Empty;

							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDR_TradeLic_" + row["APTRADEKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								tileName = "Trade License " + row["LICENSENO"].ToString();
								p_objDynamicGUI.SetParent("ttCDR_TradeLic_" + row["APTRADEKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_TradeLic_" + row["APTRADEKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								if (row["ISSDTTM"].ToString() != NullDefault.StringDefault)
								{
									issuedDateFormat = "&nbsp;issued " + DisplayDate((DateTime)row["ISSDTTM"]);
								}
								p_objDynamicGUI.SetParent("ttCDR_TradeLic_" + row["APTRADEKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_TradeLic_ApplDateTime" + row["APTRADEKEY"].ToString(), issuedDateFormat, string.Empty, true);
							}
						}
					}

					// trade license opened applications

					if (CDRTradeLicApplCounts[0] > 0)
					{
						// Open trade license rows show LICENSEDTTM as the applied date, matching
						// the business license pattern.
						applTable = openCDRApplDS.Tables["CDRTradeLicense"];

						foreach (DataRow row in applTable.Rows)
						{
							string tileName = string.Empty;
							string appliedDateFormat = string.Empty;

							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDROpened_TradeLic_" + row["APTRADEKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								tileName = "Trade License " + row["LICENSENO"].ToString();
								p_objDynamicGUI.SetParent("ttCDROpened_TradeLic_" + row["APTRADEKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_TradeLic_" + row["APTRADEKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								if (row["LICENSEDTTM"].ToString() != NullDefault.StringDefault)
								{
									appliedDateFormat = "&nbsp;applied " + DisplayDate((DateTime)row["LICENSEDTTM"]);
								}
								p_objDynamicGUI.SetParent("ttCDROpened_TradeLic_" + row["APTRADEKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDROpened_TradeLic_ApplDateTime" + row["APTRADEKEY"].ToString(), appliedDateFormat, string.Empty, true);
							}
						}
					}

					// blue slip use closed applications

					if (CDRUseApplCounts[1] > 0)
					{
						// Use applications are keyed by APUSEKEY and titled from APNO. Closed rows
						// show the issued date (ISSDTTM).
						applTable = closedCDRApplDS.Tables["CDRUse"];

						foreach (DataRow row in applTable.Rows)
						{
							string tileName = string.Empty;
							string issuedDateFormat = string.Empty;

							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDR_Use_" + row["APUSEKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								tileName = "Use Application " + row["APNO"].ToString();
								p_objDynamicGUI.SetParent("ttCDR_Use_" + row["APUSEKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Use_" + row["APUSEKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								if (row["ISSDTTM"].ToString() != NullDefault.StringDefault)
								{
									issuedDateFormat = "&nbsp;issued " + DisplayDate((DateTime)row["ISSDTTM"]);
								}
								p_objDynamicGUI.SetParent("ttCDR_Use_" + row["APUSEKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Use_IssuedDateTime" + row["APUSEKEY"].ToString(), issuedDateFormat, string.Empty, true);
							}
						}
					}

					// blue slip use opened applications

					if (CDRUseApplCounts[0] > 0)
					{
						// Open use rows show the applied date from APDTTM. This is the last block
						// rendered in the tile.
						applTable = openCDRApplDS.Tables["CDRUse"];

						foreach (DataRow row in applTable.Rows)
						{
							string tileName = string.Empty;
							string appliedDateFormat = string.Empty;

							p_objDynamicGUI.SetParent("gaCDRPermitsLicenses");
							l_Result += p_objDynamicGUI.AddTextTemplate("ttCDROpened_Use_" + row["APUSEKEY"].ToString(), "{0}{1}",
								m_TxtTemplate_Width, true, "BulletImage.gif");
							if (l_Result.IsSuccess)
							{
								tileName = "Use Application " + row["APNO"].ToString();
								p_objDynamicGUI.SetParent("ttCDROpened_Use_" + row["APUSEKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDR_Use_" + row["APUSEKEY"].ToString(), tileName, "OnClickCDRApplication", true);
							}

							if (l_Result.IsSuccess)
							{
								if (row["APDTTM"].ToString() != NullDefault.StringDefault)
								{
									appliedDateFormat = "&nbsp;applied " + DisplayDate((DateTime)row["APDTTM"]);
								}
								p_objDynamicGUI.SetParent("ttCDROpened_Use_" + row["APUSEKEY"].ToString());
								l_Result += p_objDynamicGUI.AddLabel("lblCDROpened_Use_ApplDateTime" + row["APUSEKEY"].ToString(), appliedDateFormat, string.Empty, true);
							}
						}
					}
				}
			}
			// After a failure, the remaining rows still call SetParent and AddTextTemplate, but
			// their labels are skipped whenever l_Result no longer reports success.
			return l_Result;
		}
		
	}
}
