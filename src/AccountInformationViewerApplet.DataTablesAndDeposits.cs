/*
 * Defines the column schemas for the collection, lien, history, write-off and bankruptcy grid
 * tables, and builds the lien action menu from the current user's access rights. It opens child
 * applets for service details and for starting a service, and sets group box titles by queuing
 * page commands. It also renders the deposit charge detail grid and the deposit charge summary
 * list, and swaps user control views into containers for deposit transactions, trade wastes and
 * refunds. Shared components come from CompList by component id. Outcomes are added into a Result
 * with += and returned, rather than thrown.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core.Security;

namespace Welririx.Billing
{
	public partial class AccountInformationViewerApplet : InfoViewerApplet
	{
		#region Applet Code

		/// <summary>
		/// Adds the collection grid's fourteen columns to a table the caller supplies; a null table
		/// is ignored. Calling it twice on the same table adds duplicate column names, which
		/// DataColumnCollection rejects with a DuplicateNameException.
		/// </summary>
		private void CreateAccountCollectionDataTable(DataTable p_DataTable)
		{
			if (p_DataTable != null)
			{
				// Create columns
				p_DataTable.Columns.Add(new DataColumn("gcAccountDeliquencyKey", typeof(int)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionsKey", typeof(int)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionCurrentLevel", typeof(string))); 
				p_DataTable.Columns.Add(new DataColumn("gcCollectionMilestone", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionBalance", typeof(decimal)));
				// This amount column is typed double, while the balance columns on either side are
				// decimal, so values put into rows must convert to each column's own type.
				p_DataTable.Columns.Add(new DataColumn("gcEntryCollectionAmount", typeof(double)));
				p_DataTable.Columns.Add(new DataColumn("gcEntryCollectionBalance", typeof(decimal)));
				p_DataTable.Columns.Add(new DataColumn("gcEntryCollection", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcMilestoneEntered", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcMilestoneDue", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcExtensionDays", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHold", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionNextMilestone", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionComments", typeof(string)));
			}
		}

		/// <summary>
		/// Builds one action button whose context menu holds a command for each lien right the user
		/// has. The button goes into the lien group box header only when at least one command was
		/// added. Both gbLien and gdAccountLien must be found; otherwise nothing is built and an
		/// error result is returned.
		/// </summary>
		private Result AddLienActionCommandsButton()
		{    
			Result result = Result.Success;

			GroupBox gbLien = (GroupBox)FindControl("gbLien");
			Grid gdAccountLien = (Grid)FindControl("gdAccountLien");

			if (gbLien != null && gdAccountLien != null)
			{
				// The counter starts at NullDefault.IntDefault and is compared against that same
				// value below, so the button appears only if one or more of the six checks passed.
				int count = NullDefault.IntDefault;

				// Points the grid's title container at the group box's client-side id.
				gdAccountLien.TitleContainerId = gbLien.ClientID;
				
				Button btAction = new Button();          
				btAction.UpImageUrl = "MyWelririxApplet/Icon_Action.gif";
				btAction.OverImageUrl = "MyWelririxApplet/Icon_Action_mouseover.gif";
				
				// Each check is independent, and the menu order follows the order of these checks.
				// For example, a user holding only the hold and release rights gets a two-item
				// menu, "Hold at Current Level" then "Release from Hold". Each MenuCommand pairs a
				// caption with a handler name string.
				if(CurrentUser.HasAccess(accid_Lien_Decrement))
				{
					btAction.ContextMenu.Add(new MenuCommand("Decrement Lien", "OnClickDecrementDelinquencyAction"));
					count = count + 1;
				}
				if (CurrentUser.HasAccess(accid_Lien_Increment))
				{
					btAction.ContextMenu.Add(new MenuCommand("Increment Lien", "OnClickIncrementDelinquencyAction"));
					count = count + 1;
				}
				if (CurrentUser.HasAccess(accid_Lien_Hold))
				{
					btAction.ContextMenu.Add(new MenuCommand("Hold at Current Level", "OnClickHoldDelinquencyAction"));
					count = count + 1;
				}
				if (CurrentUser.HasAccess(accid_Lien_Release))
				{
					btAction.ContextMenu.Add(new MenuCommand("Release from Hold", "OnClickReleaseHoldAction"));
					count = count + 1;
				}
				if (CurrentUser.HasAccess(accid_Lien_GrantExt))
				{
					btAction.ContextMenu.Add(new MenuCommand("Grant Extension", "OnClickGrantExtensionAction"));
					count = count + 1;
				}
				if (CurrentUser.HasAccess(accid_Lien_Resolve))
				{
					btAction.ContextMenu.Add(new MenuCommand("Resolve", "OnClickResolveDelinquencyAction"));
					count = count + 1;
				}
				if (count > NullDefault.IntDefault)
				{
					// The button is added to the group box and given its ID before ClientID is
					// read, because ASP.NET derives ClientID from the ID and the naming container;
					// reading it earlier would register a different id in HeaderButtons.
					gbLien.Controls.Add(btAction);
					btAction.ID = "action_Lien";
					gbLien.HeaderButtons.Add(btAction.ClientID);
				}
			}
			else
			{
				result += new Result(this, (int)CustomCodes.ControlNotFound, ResultSeverity.Error, "AccountCollection group box not found in AddCollectionActionCommandsButton().");
			}
			return result; 
		}

		/// <summary>
		/// Adds the lien grid's fourteen columns to the supplied table; a null table is ignored,
		/// with the same duplicate-name rule as the collection table.
		/// </summary>
		private void CreateAccountLienDataTable(DataTable p_DataTable)
		{
			if (p_DataTable != null)
			{
				// Create columns
				p_DataTable.Columns.Add(new DataColumn("gcLienAccountDeliquencyKey", typeof(int)));
				p_DataTable.Columns.Add(new DataColumn("gcLienKey", typeof(int)));
				p_DataTable.Columns.Add(new DataColumn("gcLienCurrentLevel", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienMilestone", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienBalance", typeof(decimal)));
				p_DataTable.Columns.Add(new DataColumn("gcEntryLienAmount", typeof(double)));
				p_DataTable.Columns.Add(new DataColumn("gcEntryLienBalance", typeof(decimal)));
				p_DataTable.Columns.Add(new DataColumn("gcEntryLien", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienMilestoneEntered", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienMilestoneDue", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienExtensionDays", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHold", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienNextMilestone", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienComments", typeof(string)));
			}

		}

		/// <summary>
		/// Adds seventeen lien history columns. Extension days is an int here, while the
		/// current-lien table keeps it as a string, so rows must supply a value that converts to
		/// int.
		/// </summary>
		private void CreateLienHistoryDataTable(DataTable p_DataTable)
		{
			if (p_DataTable != null)
			{
				// Create columns
				p_DataTable.Columns.Add(new DataColumn("gcLienHistoryDeliquencyKey", typeof(int)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHistoryKey", typeof(int)));
				p_DataTable.Columns.Add(new DataColumn("gcLienEntryAmount", typeof(decimal)));
				p_DataTable.Columns.Add(new DataColumn("gcLienEntryBalance", typeof(decimal)));
				p_DataTable.Columns.Add(new DataColumn("gcHEntryLien", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHAmount", typeof(double)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHLevel", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHMilestone", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHHold", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHExtensionDays", typeof(int)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHMilestoneDue", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHMilestoneEntered", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHReason", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHResolution", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHResolvedBy", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHResolvedOn", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcLienHComments", typeof(string)));
			}
		}

		/// <summary>
		/// Adds seventeen collection history columns. Grids and row code bound to this table must
		/// use these exact column spellings, which differ from the current-collection table's key
		/// column.
		/// </summary>
		private void CreateCollectionsHistoryDataTable(DataTable p_DataTable)
		{
			if (p_DataTable != null)
			{
				// Create columns
				p_DataTable.Columns.Add(new DataColumn("gcAccountDelinquencyKey", typeof(int)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHistoryKey", typeof(int)));
				p_DataTable.Columns.Add(new DataColumn("gcEntryCollectionHistoryAmount", typeof(decimal)));
				p_DataTable.Columns.Add(new DataColumn("gcEntryCollectionHistoryBalance", typeof(decimal)));
                p_DataTable.Columns.Add(new DataColumn("gcEntryHistoryCollection", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHistoryAmount", typeof(double)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHistoryLevel", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHistoryMilestone", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHistoryHold", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHistoryExtensionDays", typeof(int)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHistoryMilestoneDue", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHistoryMilestoneEntered", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHistoryReason", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHistoryResolution", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHistoryResolvedBy", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHistoryResolvedOn", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCollectionHistoryComments", typeof(string)));
			}
		}

		/// <summary>
		/// Write-off schema of four columns; the run date is held as a string, not a DateTime.
		/// </summary>
		private void CreateWriteOffDataTable(DataTable p_DataTable)
		{
			if (p_DataTable != null)
			{
				// Create columns
				p_DataTable.Columns.Add(new DataColumn("gcWriteOffKey", typeof(int)));
				p_DataTable.Columns.Add(new DataColumn("gcRunDate", typeof(String)));
				p_DataTable.Columns.Add(new DataColumn("gcAmount", typeof(decimal)));
				p_DataTable.Columns.Add(new DataColumn("gcWriteOffComments", typeof(String)));        
			}
		}

		/// <summary>
		/// Bankruptcy schema of nine columns; filed and resolution dates are strings, and the
		/// discharge amount is decimal.
		/// </summary>
		private void CreateBankruptcyDataTable(DataTable p_DataTable)
		{
			if (p_DataTable != null)
			{
				// Create columns
				p_DataTable.Columns.Add(new DataColumn("gcBankruptcyKey", typeof(int)));
				p_DataTable.Columns.Add(new DataColumn("gcNumber", typeof(String)));
				p_DataTable.Columns.Add(new DataColumn("gcType", typeof(String)));
				p_DataTable.Columns.Add(new DataColumn("gcFiled", typeof(String)));
				p_DataTable.Columns.Add(new DataColumn("gcBankruptcyStatus", typeof(String)));
				p_DataTable.Columns.Add(new DataColumn("gcBankruptcyComments", typeof(String)));
				p_DataTable.Columns.Add(new DataColumn("gcBankruptcyResolution", typeof(String)));
				p_DataTable.Columns.Add(new DataColumn("gcBankruptcyResolutionDate", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcDischarge", typeof(decimal)));
			}
		}

		/// <summary>
		/// Reads the service key from the first element of arrInfo and opens the service viewer as
		/// a child applet with no close callback. A null or empty array, or a key of 1 or less,
		/// returns success without doing anything. For example, arrInfo {57} opens the viewer with
		/// {57}.
		/// </summary>
		public Result OnServiceDetailsClick(object[] arrInfo)
		{
			Result result = Result.Success;
			if ((arrInfo != null) && (arrInfo.Length > 0))
			{
				int iServiceKey = Converter.CastToInt(arrInfo[0]);
				if (iServiceKey > 1)
				{
					result += CallChildApplet("Welririx.Billing.AccountServiceInfoViewerApplet", null, new object[] { iServiceKey });
				}
			}

			return result;
		}

		/// <summary>
		/// Checks the add-service right first, then fetches the account from CompList. A service
		/// can be started only when the account status is Open or Transfer; any other status shows
		/// the m_NOTALLOWEDADDSERVICE message instead.
		/// </summary>
		public Result OnClickStartService()
		{
			Result result = Result.Success;
			
			if (CurrentUser.HasAccess(accid_Service_Add))
			{
				IAccount obAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
				if (obAccount != null)
				{
                    if (obAccount.Status == AccountStatus.Open || obAccount.Status == AccountStatus.Transfer)
                    {
                        // Passes the account key and the literal 1 to the child applet, and
                        // registers OnPopupClose as the delegate for when it closes.
                        result += CallChildApplet("Welririx.Billing.ManageAccountServicesApplet", new EventDelegate(OnPopupClose), new object[] { obAccount.AccountKey, 1 });
                    }
                    else
                    {
                        result += DisplayMessage(m_NOTALLOWEDADDSERVICE);
                    } 
				}
				else
				{
					result = new Result(this, (int)CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account is null in OnStartService().");
				}
			}
			else
			{
				// Without the right, the no-access message is shown with "Adding New Service" as
				// its argument, and no account is fetched.
				result += DisplayMessage(m_MsgId_NoAccRight, "Adding New Service");
			}

			return result;
		}

		/// <summary>
		/// Loads a localized title format and queues a CmdSetGroupTitle on the page for the
		/// information group box. When bSearch is false, the format gets the account number. When
		/// it is true, it also gets the 1-based current index and the collection count:
		/// CurrentIndex 2 in a collection of 10 fills {1} with 3 and {2} with 10.
		/// </summary>
		private Result SetInformationGroupBoxTitle(bool bSearch)
		{
			Result result = Result.Success;

			IAccount obAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
			IAccountCollection obAccountCollection = (IAccountCollection)CompList.GetByID(m_COMPID_AccountCollection);
			string stuniadd = GetDecoratedName("ebCustomer");
			//Strip Out ua1_general from the control id.
			if (stuniadd != null && stuniadd.StartsWith("_ctl"))
			{
				// IndexOf("_", 3) finds the first underscore at or after position 3. For example,
				// "_ctl0_xyz_ebCustomer" finds index 5, so the prefix becomes "_ctl0_". With no
				// later underscore, IndexOf returns -1 and Substring(0, 0) yields an empty prefix.
				stuniadd = stuniadd.Substring(0, stuniadd.IndexOf("_", 3) + 1);
			}
			else
			{
				// Names that do not start with "_ctl" give an empty prefix, so the target id is
				// just "GBInformation".
				stuniadd = "";
			}
			if (obAccount != null)
			{
				string strTitleText = null;
				if (!bSearch)
				{
					result += LoadLocalString(ref strTitleText, "InformationText");
					// The format is applied only to a non-empty string; a null or empty loaded
					// text is passed to the command unchanged.
					if ((strTitleText != null) && (strTitleText.Length > 0))
					{
						strTitleText = string.Format(strTitleText, obAccount.Number);
					}
				}
				else
				{
					result += LoadLocalString(ref strTitleText, "SearchInformationText");
					if ((strTitleText != null) && (strTitleText.Length > 0))
					{
						// CurrentIndex is zero-based, so 1 is added to show the position as the
						// user counts it.
						strTitleText = string.Format(strTitleText, obAccount.Number, this.CurrentIndex + 1, obAccountCollection.Count);
					}
				}

				CmdSetGroupTitle cmdLog = new CmdSetGroupTitle(stuniadd + "GBInformation", strTitleText);
				Page.AddCommand(cmdLog);
			}
			else
			{
				result = new Result(this, (int)CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account is null in SetInformationGroupBoxTitle");
			}
			return result;
		}

		/// <summary>
		/// Formats the localized "SearchText" with the result count, for example 12 into {0}. The
		/// result goes to the "GBSearch" box, which is addressed without any decorated prefix.
		/// </summary>
		private Result SetSearchText(int count)
		{
			Result result = Result.Success;

			string strTitleText = null;
			result += LoadLocalString(ref strTitleText, "SearchText");
			if ((strTitleText != null) && (strTitleText.Length > 0))
			{
				strTitleText = string.Format(strTitleText, count);
			}
			CmdSetGroupTitle cmdGSearch = new CmdSetGroupTitle("GBSearch", strTitleText);
			result += Page.AddCommand(cmdGSearch);
			return result;
		}

		/// <summary>
		/// The overload without arguments sets a fixed English title and loads no localized string.
		/// </summary>
		private Result SetSearchText()
		{
			Result result = Result.Success;

			string strTitleText = "SEARCH FOR ACCOUNTS";
			CmdSetGroupTitle cmdGSearch = new CmdSetGroupTitle("GBSearch", strTitleText);
			result += Page.AddCommand(cmdGSearch);
			return result;
		}

		/// <summary>
		/// Builds the deposit charge detail grid. For each charge row it finds the line item key
		/// and loads the line item for its bill number, then loads the deposit charge to learn
		/// whether it can be waived, and adds a grid row. It then adds the container, swaps in the
		/// detail view, and binds the table to grdDepositCharge. Both required components must be
		/// created, or an error is returned and nothing renders.
		/// </summary>
		private Result RenderDepositChargesDetail(DynamicGUI p_objDynamicGUI, IAccount oAccount, DataSet p_DepositCharge)
		{
			Result result = Result.Success;

			IDepositTransaction obDepTransMgr = NewComponent(m_Moniker_DepTransaction, CurrentUser) as IDepositTransaction;
			ILineItem obLineItem = this.NewComponent(m_LINEITEMMoniker, CurrentUser) as ILineItem;
			// The same deposit charge component is reused for every row; its key is reset before
			// each LoadByKey.
			IDepositCharge obDepositCharge = ServerApplication.NewComponent<IDepositCharge>();

			if (obDepTransMgr != null)
			{
				if (obLineItem != null)
				{
					DataTable DepositChargesTable = new DataTable();
					CreateSchemaForDepositChargeDataTable(DepositChargesTable);
					// These are declared outside the loop, so each keeps its last assigned value
					// until a later row overwrites it.
					long iLineItemKey = NullDefault.LongDefault;
					string strBillNumber = NullDefault.StringDefault;
					bool WaiveEnable = false;

					try
					{
						foreach (DataRow obRow in p_DepositCharge.Tables[0].Rows)
						{
							// Each row is checked with its own result, so one failing charge
							// does not skip the checks of later rows.
							Result rowResult = Result.Success;
							rowResult += obDepTransMgr.GetLineItemKeyForDepositCharge(Converter.CastToInt(obRow["DEPOSITCHARGEKEY"]), ref iLineItemKey);
							if (rowResult.IsSuccess)
							{
								// Clearing before setting the key means LoadByKey starts from a
								// reset line item rather than the previous row's state.
								rowResult += obLineItem.Clear();
							}
							if (rowResult.IsSuccess)
							{
								obLineItem.LineItemKey = iLineItemKey;
								rowResult += obLineItem.LoadByKey();
								if (rowResult.IsSuccess)
								{
									// A bill key above 1 is treated as an actual bill; otherwise
									// the bill number column is left at the default string.
									if (obLineItem.Bill.BillKey > 1)
									{
										strBillNumber = Converter.CastToString(obLineItem.Bill.BillNumber);
									}
									else
									{
										strBillNumber = NullDefault.StringDefault;
									}
								}
								else
								{
									rowResult += new Result(this, 4, ResultSeverity.Error, "Unable to Load Line Item for given key in RenderDepositChargesDetail().");
								}
							}
							else
							{
								rowResult += new Result(this, 4, ResultSeverity.Error, "Unable to Get LineItem Key For Service Charge in RenderDepositChargesDetail().");
							}
							string strCharegdBy = Converter.CastToString(obRow["CHARGEDBY"]);

							string strWaiveEnable = NullDefault.StringDefault;
							obDepositCharge.DepositChargeKey = Converter.CastToInt(obRow["DEPOSITCHARGEKEY"]);
							rowResult += obDepositCharge.LoadByKey();
							if (rowResult.IsSuccess)
							{
								rowResult += obDepositCharge.IsWaiveable(ref WaiveEnable);
								if (rowResult.IsSuccess)
								{
									// Only a true waive flag puts "Waive" in the row; otherwise
									// the column holds an empty string.
									if (WaiveEnable == true)
									{

										strWaiveEnable = "Waive";
									}
									else
									{
										strWaiveEnable = "";
									}
									// Values are given by position, so their order must match the
									// column order set up by
									// CreateSchemaForDepositChargeDataTable: line item,
									// description, charged by, charged date, amount, bill number,
									// charge key, waive text.
									DepositChargesTable.Rows.Add(new object[]{Converter.CastToString(obRow["LINEITEM"]),
														  Converter.CastToString(obRow["Description"]),
														  strCharegdBy,
														  Converter.CastToString(obRow["CHARGEDDTTM"]),
														  Converter.CastToDouble(obRow["AMOUNT"]),
														  strBillNumber,
														  Converter.CastToString(obRow["DEPOSITCHARGEKEY"]),
														  strWaiveEnable});

								}
							}
							// Each row's outcome is folded into the method result after the row is
							// handled, whatever it was.
							result += rowResult;
						}
						UserControlContainer uccContainerMain = new UserControlContainer();
						uccContainerMain.ID = "uccDetailDepositCharge";
						uccContainerMain.Style.Add("left", "38");
						uccContainerMain.ResizesToContent = true;
						uccContainerMain.FollowsRightEdge = true;

						result += p_objDynamicGUI.AddUserContrlContainer(uccContainerMain);
						result += SwapView(GetDecoratedName("uccDetailDepositCharge"), PagePath + "/AccountInformationViewerDepositChargeDetail.ascx");
						// AcceptChanges marks the added rows as unchanged before the table is
						// handed to the grid.
						DepositChargesTable.AcceptChanges();

						Grid grdDepositCharges = FindControl("grdDepositCharge") as Grid;
						if (grdDepositCharges != null)
						{
							grdDepositCharges.AddData(DepositChargesTable, false); // this call is required to inject data.
							grdDepositCharges.SortAscending = false;
							// Sorting descending on the charge key column lists larger keys first.
							grdDepositCharges.SortColumn = "gcDepositChargeKey";
						}
						else
						{
							result += new Result(this, (int)CustomCodes.ControlNotFound, ResultSeverity.Error, "Unable to find the grid in RenderDepositChargesDetail().");
						}
					}
					catch (Exception ex)
					{
						// Any exception, such as a missing column or an absent first table,
						// becomes an error result carrying the exception message. It also ends the
						// loop, so any remaining rows are skipped.
						result += new Result(this, 4, ResultSeverity.Error, Converter.CastToString(ex.Message));
					}
				}
				else
				{
					result += new Result(this, (int)CustomCodes.ComponentIsNull, ResultSeverity.Error, "Unable to Create Component for LineItem object in RenderDepositChargesDetail().");
				}
			}
			else
			{
				result += new Result(this, (int)CustomCodes.ComponentIsNull, ResultSeverity.Error, "Unable to Create Component for DepositTransactionCollection object in RenderDepositChargesDetail().");
			}
			return result;
		}

		/// <summary>
		/// Loads the account's summary deposit charges and builds a "DEPOSIT CHARGES" group area.
		/// An account with deposits gets an "Apply Deposits" link. With no charges, only a "Review
		/// All Deposit Charges" link is added. Otherwise that link comes first, followed by up to
		/// five bulleted charge lines, each with an amount, a clickable line item and the date with
		/// a paid or unpaid state.
		/// </summary>
		public Result RenderDepositChargesSummary(DynamicGUI objDynamicGUI, IAccount oAccount)
		{
			Result result = Result.Success;

			IDepositChargeCollection obDepositColl = NewComponent(m_Moniker_DepositChargeCollection, CurrentUser) as IDepositChargeCollection;
			if (obDepositColl != null)
			{
                obDepositColl.Account = oAccount.AccountKey;

				DataSet objCharges = new DataSet();
				result += obDepositColl.LoadSummaryDepositCharges(ref objCharges);
				// The group area is built only if the summary load succeeded; on failure the
				// failing result is returned with nothing rendered.
				if (result.IsSuccess)
				{
					GroupArea gaSummaryDepositChargeArea = new GroupArea();
					gaSummaryDepositChargeArea.ID = "gaSummaryDepositCharge";
					gaSummaryDepositChargeArea.FollowsRightEdge = true;
					gaSummaryDepositChargeArea.LayoutStyle = GroupArea.AutoLayoutStyle.Rows;
					gaSummaryDepositChargeArea.Title = "DEPOSIT CHARGES";
					gaSummaryDepositChargeArea.IconUrl = "Billing/32x32_OneoffCharges.gif";

					objDynamicGUI.AddGroupArea(gaSummaryDepositChargeArea);
					// SetParent decides where later controls go, so each nested template block is
					// followed by a reset to "gaSummaryDepositCharge".
					objDynamicGUI.SetParent("gaSummaryDepositCharge");

					int iIndex = NullDefault.IntDefault;
					if (oAccount.HasDeposits)
					{  
						result += objDynamicGUI.AddTextTemplate("ttApplyDeposits", "                                                         {0}{1}", 700, false); // no bullet
						if (result.IsSuccess)
						{    
							objDynamicGUI.SetParent("ttApplyDeposits");
							result += objDynamicGUI.AddLabel("lblSpace_SummaryApplyDeposits", "&nbsp;", "", true, DynamicGUI.ControlAlignment.Left, false, 348, "");
							if (result.IsSuccess)
							{         
								result += objDynamicGUI.AddLabel("lblApplyDeposits", "Apply Deposits", "OnClickApplyDeposit", true, DynamicGUI.ControlAlignment.Left, false, 200, "");            
							}
						}
						objDynamicGUI.SetParent("gaSummaryDepositCharge");
					}
					try
					{
						if (objCharges.Tables[0].Rows.Count == 0)
						{
							// The label id lblReviewAllDepositCharges is used both here and in the
							// loop below, but the two branches never run together: this one needs
							// zero rows, while the loop needs at least one.
							result += objDynamicGUI.AddTextTemplate("lblDepTemplate1", "                                                         {0}{1}", 700, false); // no bullet
							if (result.IsSuccess)
							{
								objDynamicGUI.SetParent("lblDepTemplate1");
								result += objDynamicGUI.AddLabel("lblSpace_DepCharges", "&nbsp;", "", true, DynamicGUI.ControlAlignment.Left, false, 348, "");
								if (result.IsSuccess)
								{
									objDynamicGUI.AddLabel("lblReviewAllDepositCharges", "Review All Deposit Charges", "OnClickShowHideDepositChargesGrid", true, DynamicGUI.ControlAlignment.Left, false, 200, "");
								}
							}
						}
						foreach (DataRow dr in objCharges.Tables[0].Rows)
						{
							// Index 0 adds the review link template once, before the first charge
							// line.
							if (iIndex == 0)
							{
								result += objDynamicGUI.AddTextTemplate("ttReviewAllDepositCharges", "                                                         {0}{1}", 700, false); // no bullet
								if (result.IsSuccess)
								{   
									objDynamicGUI.SetParent("ttReviewAllDepositCharges");
									result += objDynamicGUI.AddLabel("lblSpace_SummaryDepChge", "&nbsp;", "", true, DynamicGUI.ControlAlignment.Left, false, 348, "");
									if (result.IsSuccess)
									{
										result += objDynamicGUI.AddLabel("lblReviewAllDepositCharges", "Review All Deposit Charges", "OnClickShowHideDepositChargesGrid", true, DynamicGUI.ControlAlignment.Left, false, 200, "");  
									}
								}
							}
							string strTemplateName = "ttDepositCharges" + iIndex;

							string strLabelAmount = "lblDepChgAmount" + iIndex;
							// The "C" format uses the current culture's currency, so 12.5 shows as
							// "$12.50" under en-US.
							string strLabelAmountText = Converter.CastToDouble((object)dr["AMOUNT"]).ToString("C");

							// The item label id carries the deposit charge key, for example key
							// 345 gives "lblDepChgItem_345", while the other labels use the loop
							// index.
							string strLabelItem = "lblDepChgItem_" + Converter.CastToString(dr["DEPOSITCHARGEKEY"]);
							string strLabelItemText = NullDefault.StringDefault;
							strLabelItemText = Converter.CastToString(dr["LINEITEM"]);

							string strLabelInfo = "lblDepChgInfo" + iIndex;
							// A DBNull charge date makes this cast throw, and the catch below
							// turns that into an error result.
							string strLabelInfoText = " " + DisplayDate((DateTime)dr["CHARGEDDTTM"]);
							// Only an exact "N" shows as unpaid; any other value, empty included,
							// shows as paid.
							if (Converter.CastToString(dr["FULLYPAIDSTAT"]).Equals("N"))
							{
								strLabelInfoText = strLabelInfoText + " unpaid";
							}
							else
							{
								strLabelInfoText = strLabelInfoText + " paid";
							}

							// Once any add fails, later rows render nothing, but the index still
							// advances and the loop still stops at five.
							if (result.IsSuccess)
							{
								objDynamicGUI.SetParent("gaSummaryDepositCharge");
								result += objDynamicGUI.AddTextTemplate(strTemplateName, "{0}{1}{2}", 700, true, "BulletImage.gif");
								if (result.IsSuccess)
								{
									objDynamicGUI.SetParent(strTemplateName);

									result += objDynamicGUI.AddLabel(strLabelAmount, strLabelAmountText + "&nbsp;", NullDefault.StringDefault, true);

									if (result.IsSuccess)
									{
										result += objDynamicGUI.AddLabel(strLabelItem, strLabelItemText, "OnClickDepositChargeInfoViewer", true);
									}
									if (result.IsSuccess)
									{
										result += objDynamicGUI.AddLabel(strLabelInfo, "&nbsp;" + strLabelInfoText, NullDefault.StringDefault, true);
									}
								}
							}
							iIndex = iIndex + 1;

							// Rows with indexes 0 to 4 are shown, so a table of six charges lists
							// only the first five.
							if (iIndex == 5)
							{
								break;
							}
						}
					}
					catch (Exception ex)
					{
						result += new Result(this, 4, ResultSeverity.Error, Converter.CastToString(ex.Message) + " in RenderDepositChargeSummary().", ex);
					}
				}
			}
			else
			{
				result += new Result(this, (int)CustomCodes.ComponentIsNull, ResultSeverity.Error, "Unable to Create Component for DepositChargeCollection object in RenderDepositChargeSummary().");
			}
			return result;
		}

		/// <summary>
		/// Adds a container that follows the right edge and, only if that add succeeded, swaps the
		/// deposit transaction view into it.
		/// </summary>
		private Result RenderDepositTransactions(DynamicGUI p_objDynamicGUI, IAccount oAccount)
		{ 
			Result result = Result.Success;
            
            UserControlContainer uccContainerMain = new UserControlContainer();
            uccContainerMain.ID = "uccDepTransactions";
            uccContainerMain.FollowsRightEdge = true;

            result += p_objDynamicGUI.AddUserContrlContainer(uccContainerMain);
            if (result.IsSuccess)
            {
                result += SwapView(GetDecoratedName("uccDepTransactions"), PagePath + "/DepositTransactionSwap.ascx");
            }
            return result;
		}

        /// <summary>
        /// Reads the trade waste component from CompList and renders only when its key is above 1.
        /// It then adds a 150-pixel-tall container and swaps in the trade waste view; otherwise it
        /// returns success with nothing added.
        /// </summary>
        private Result RenderTradeWastes(DynamicGUI p_objDynamicGUI, IAccount oAccount)
        {
            Result result = Result.Success;

            IAccountTradeWaste accTradeWaste = (IAccountTradeWaste)CompList.GetByID(m_CompID_AccountTradeWaste);

            if (accTradeWaste.AccountTradeWasteKey > 1)
            {
                UserControlContainer uccContainerMain = new UserControlContainer();
                uccContainerMain.ID = "uccTradeWastes";
                uccContainerMain.Height = System.Web.UI.WebControls.Unit.Pixel(150); 
                uccContainerMain.FollowsRightEdge = true;

                result += p_objDynamicGUI.AddUserContrlContainer(uccContainerMain);
                if (result.IsSuccess)
                {
                    result += SwapView(GetDecoratedName("uccTradeWastes"), PagePath + "/TradeWasteSwap.ascx");
                }
            }
            return result;
        }

        /// <summary>
        /// Adds a 200-pixel-wide refund container and sets the DynamicGUI parent to it before
        /// checking the add result. The parent stays on this container after the method returns, so
        /// controls added later by the caller land inside it.
        /// </summary>
        private Result RenderRefunds(DynamicGUI p_objDynamicGUI, IAccount p_oAccount)
        {
            Result result = Result.Success;

            UserControlContainer uccContainerMain = new UserControlContainer();
            uccContainerMain.ID = "uccRefundTransactions";
            uccContainerMain.Width = System.Web.UI.WebControls.Unit.Pixel(200);
            uccContainerMain.FollowsRightEdge = true;
            
            result += p_objDynamicGUI.AddUserContrlContainer(uccContainerMain);
            p_objDynamicGUI.SetParent("uccRefundTransactions");

            if (result.IsSuccess)
            {
                // The refund view is swapped in only when the container was added successfully.
                result += SwapView(GetDecoratedName("uccRefundTransactions"), PagePath + "/RefundTransactionSwap.ascx");
            }
            
            return result;
        }

		#endregion

	}
}
