/*
 * Shows the deposit charges of one account in a grid inside a popup window and hands a chosen
 * charge on to a waive applet. InitView stores the account key in applet state and opens the 800
 * by 536 page. InitialLoad then calls RenderDepositChargesDetail, which reads that key back,
 * builds one DataTable row per deposit charge with its bill number and a waive marker, and binds
 * the table to the grdDepositCharge grid. OnPopupWaiveDepositCharge reads the deposit charge key
 * from the selected grid row and calls the waive child applet. The account key stays in state from
 * InitView until CleanUpStateSettings clears it.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using System.Data;

namespace Welririx.Billing
{
	/// <summary> <strong>VisualApplet</strong> for the deposit charges of an account.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This applet is used to display the deposit charges associated with a given account
	/// and to start the waiving of a deposit charge.
	/// It is a <strong>Visual Applet</strong>, which means in addition
	/// to the normal Business/Data logic,  it also controls the <strong>User Interface flow and logic</strong>.
	/// </para>
	/// </remarks>
	public class DepositChargePopupApplet : ChildVisualApplet
	{
		#region Constants

		const string m_sProductFamily = "Billing";

        /// <summary>
        /// State key shared by SetDefaultValues, InitView, RenderDepositChargesDetail and
        /// CleanUpStateSettings; all four must use this same string.
        /// </summary>
        const string ACCOUNT_KEY = "ACCOUNTKEY";

		#endregion
    
		#region Applet Event Handlers

		#region Overrides

		protected override string PageUrl
		{
			get
			{
				return this.PagePath + "/DepositChargePopup.aspx";
			}
		}

		#endregion

		#region Applet Constructor

		public DepositChargePopupApplet() : base() {}

		#endregion

		#region State Settings

		protected override void CleanUpStateSettings()
		{
			// Custom
			ClearStateValue(ACCOUNT_KEY);

			base.CleanUpStateSettings();
		}

		#endregion

		#region User functions
		/// <summary>
		/// Init method for the DepositChargePopupApplet applet
		/// </summary>
		/// <returns>Result Object</returns>
		public Result InitView(int iAcctKey) 
		{
			Result result = Result.Success;

			// The key is stored before the window opens because the popup's InitialLoad reads the
			// account from state, not from this argument.
			SaveStateValue(ACCOUNT_KEY, iAcctKey);

			if (result.IsSuccess) 
			{
				result += OpenWindow(PageUrl, 800, 536);	
			}
			else 
			{
				result += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Object failed to load in InitView.");
			}

			return result;
		}
	
		#endregion

		#region Welririx Apllet overrides

		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;

            // Seeds the account key with the integer null default, so the state value exists
            // before InitView stores a real key.
            SaveStateValue(ACCOUNT_KEY, NullDefault.IntDefault);

			result += base.SetDefaultValues();

			return result;
		} 

		protected override Result InitialLoad() 
		{
			Result result = Result.Success;
      
			// Load applet data
			result += RenderDepositChargesDetail();

			if(result.IsSuccess) 
			{
				result += base.InitialLoad();
			}

			if (result.IsSuccess)
			{
				result += SetViewTabTitle(ServerApplication.Strings.LoadLocalString("AccountDepositCharges", this));
			}
			else
			{
				result += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Initial Load failed.");
			}
      
			return result;
		}
		
		#endregion

		#region String constants section

		public struct ResultCodesApplet 
		{
			public const long NULLComponentInCompList = 0;
			public const long FAILEDOperation = 1;
			public const long ComponentIsNull = 2;
			public const long ControlNotFound = 3;
		}

		#endregion

		#region Private functions
		/// <summary>
		/// Builds and binds the deposit charge grid for the account held in state. Errors are added
		/// to the returned result rather than thrown. A row is still added to the table when its
		/// line item or deposit charge lookup fails, and it then carries the default bill or waive
		/// text.
		/// </summary>
		private Result RenderDepositChargesDetail()
		{
			int					iAcctKey		= (int)GetStateValue(ACCOUNT_KEY);

			IDepositChargeCollection cDepositCharges	= NewComponent("Welririx.Billing.DepositChargeCollection", base.CurrentUser) as IDepositChargeCollection;
            // One deposit charge component is reused for every row: the loop sets its key and
            // reloads it.
            IDepositCharge cDepositCharge				= ServerApplication.NewComponent<IDepositCharge>();
            Result			iResult						= Result.Success;

			// The deposit transaction and line item components are created with administrator
			// credentials, while the charge collection uses the current user.
			IDepositTransaction cDepositTransaction		= NewComponent("Welririx.Billing.DepositTransaction", ServerApplication.AdministratorCredentials) as IDepositTransaction;
			ILineItem cLineItem							= NewComponent("Welririx.Billing.LineItem", ServerApplication.AdministratorCredentials) as ILineItem;

			DataSet dsDepositCharge						= new DataSet();
            cDepositCharges.Account = iAcctKey;

            // Fills dsDepositCharge. The loop below reads only its first table, using the columns
            // DEPOSITCHARGEKEY, CHARGEDBY, LINEITEM, Description, CHARGEDDTTM and AMOUNT.
            iResult += cDepositCharges.LoadDetailDepositCharges(ref dsDepositCharge);
			
			if(cDepositTransaction != null)
			{
				if(cLineItem != null)
				{
					DataTable dt = new DataTable();
					CreateSchemaForDepositChargeDataTable(dt);

					// These three are declared outside the loop and reset at the start of each row.
					long	lLineItemKey			= NullDefault.LongDefault;
					string	strBill					= NullDefault.StringDefault;
					string	strWaive				= NullDefault.StringDefault;
					try
					{
						foreach (System.Data.DataRow dr in dsDepositCharge.Tables[0].Rows)
						{
							// Each row keeps its own result, so a failed row does not make later
							// rows skip the line item load and waive check.
							Result rResult = Result.Success;
							lLineItemKey = NullDefault.LongDefault;
							strBill = NullDefault.StringDefault;
							strWaive = NullDefault.StringDefault;
							rResult += cDepositTransaction.GetLineItemKeyForDepositCharge(Converter.CastToInt(dr["DEPOSITCHARGEKEY"]), ref lLineItemKey);
							if (rResult.IsSuccess)
							{
								// The shared line item is cleared before each load so values from
								// the previous row do not carry over.
								rResult += cLineItem.Clear();
							}
							if (rResult.IsSuccess)
							{
								cLineItem.LineItemKey = lLineItemKey;
								rResult += cLineItem.LoadByKey();
								if (rResult.IsSuccess)
								{
                                    // The bill number is shown only when the line item's bill key
                                    // is above the integer null default; otherwise gcBill keeps
                                    // the string default.
                                    if (cLineItem.Bill.BillKey > NullDefault.IntDefault)
                                    {
                                        strBill = Converter.CastToString(cLineItem.Bill.BillNumber);
                                    }
                                    else
                                    {
                                        strBill = NullDefault.StringDefault;
                                    }
								}
								else
								{
									iResult += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to Load Line Item for given key in RenderDepositChargesDetail().");
								}
							}
							else
							{
								iResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to Get LineItem Key For Service Charge in RenderDepositChargesDetail().");
							}
                            
							string strChargeBy			= Converter.CastToString(dr["CHARGEDBY"]);
							cDepositCharge.DepositChargeKey = Converter.CastToInt(dr["DEPOSITCHARGEKEY"]);
							rResult += cDepositCharge.LoadByKey();
							if (rResult.IsSuccess)
							{
								bool bIsWaiveable = false;
								// For example, a waiveable charge gets "Waive", a non-waiveable
								// one gets an empty string, and a failed load leaves the string
								// default.
								rResult += cDepositCharge.IsWaiveable(ref bIsWaiveable);
								if (rResult.IsSuccess)
								{
									if (bIsWaiveable)
									{
										strWaive = "Waive";
									}
									else
									{
										strWaive = "";
									}
								}
							}

							// The row's errors join the method result here, but the row is still
							// added below.
							iResult += rResult;

							// Values follow the column order of
							// CreateSchemaForDepositChargeDataTable; the deposit charge key goes
							// in as a string in the seventh column.
							dt.Rows.Add( new object[] { Converter.CastToString(dr["LINEITEM"]),
														  Converter.CastToString(dr["Description"]),
														  strChargeBy,
														  Converter.CastToString(dr["CHARGEDDTTM"]),
														  Converter.CastToDouble(dr["AMOUNT"]),
														  strBill,
														  Converter.CastToString(dr["DEPOSITCHARGEKEY"]),
														  strWaive
							});
						}
						dt.AcceptChanges();
						
						Grid grdTransactions = FindControl("grdDepositCharge") as Grid;
						if(grdTransactions != null)
						{
							grdTransactions.AddData(dt, false);
							// Shows the charges in descending order of the deposit charge key
							// column.
							grdTransactions.SortAscending = false;
							grdTransactions.SortColumn = "gcDepositChargeKey";
						}
						else
						{
							iResult += new Result(this, (long)ResultCodesApplet.ControlNotFound, ResultSeverity.Error, "Unable to find the grid in RenderDepositChargesDetail().");
						}
					}
					catch (System.Exception e)
					{
						// Any exception in the loop or the binding becomes an error result
						// carrying the exception message, and the table is then not bound to the
						// grid.
						iResult += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, Converter.CastToString(e.Message));
					}
				}
				else
				{
					iResult += new Result(this, (long)ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "Unable to Create Component for LineItem object in RenderDepositChargesDetail().");
				}
			}
			else
			{
				iResult += new Result(this, (long)ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "Unable to Create Component for DepositTransactionCollection object in RenderDepositChargesDetail().");
			}

			return iResult;
		} 
        
		/// <summary>
		/// Defines the eight columns in the same order in which RenderDepositChargesDetail supplies
		/// values. A null table is left alone.
		/// </summary>
		private void CreateSchemaForDepositChargeDataTable(DataTable p_DataTable)
		{
			if (p_DataTable != null)
			{
				p_DataTable.Columns.Add(new DataColumn("gcDepositCharge", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcDescription", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcChargeBy", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcDate", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcAmount", typeof(double)));
				p_DataTable.Columns.Add(new DataColumn("gcBill", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcDepositChargeKey", typeof(string)));
				//Column will hold value to display the Waive option
				p_DataTable.Columns.Add(new DataColumn("gcWaiveDepositCharge", typeof(string)));    
			}
		}

		/// <summary>
		/// Opens the waive applet for the charge in the first selected grid row. Cell index 6 is
		/// the position of gcDepositChargeKey in the table built by
		/// CreateSchemaForDepositChargeDataTable. A key of 1 or below opens nothing, and the result
		/// stays successful; so does a call for which no grid state is found.
		/// </summary>
		public Result OnPopupWaiveDepositCharge()
		{
			Result result = Result.Success;

			GridState grdDepositCharge = GetControlValueContaining("grdDepositCharge") as GridState;
			if (grdDepositCharge != null)
			{
				int iDepChargekey  = Converter.CastToInt(grdDepositCharge.SelectedRows[0].Cells[6].Value);
				if(iDepChargekey > 1)
				{
					result += CallChildApplet("Welririx.Billing.WaiveDepositChargeApplet", null, new Object[] {iDepChargekey});
				}
			}

			return result;
		}

		#endregion

		#endregion

	}
}
