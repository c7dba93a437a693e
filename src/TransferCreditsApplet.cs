using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// The Applet for allowing Billing personnel to transfer credits from one account to another.
	/// </summary>
	public class TransferCreditsApplet: ChildVisualApplet
	{
		#region Public Result codes

		/// <summary>
		/// Codes identify which kind of failure this applet reports in its Result objects.
		/// </summary>
		public struct ResultCodesApplet
		{
			public static Int64 NULLComponent			        = 0;	
			public static Int64 NULLGridState			        = 1;
			public static Int64 NOTFOUNDControl                 = 2;
			public static Int64 NULLState						= 3;
			public static Int64 SYSTEMException					= 4;
		}

		#endregion
    
		#region Private Constants declaration
        private const string		m_PAGEURL					        = "TransferCreditsApplet/TransferCredits.aspx";
		private const string		m_TRANSFERCREDITSBILLTYPEAscx       = @"/TransferCreditsApplet/TransferCreditsBillType.ascx";
        private const string		m_ACCOUNTNUMBERApplet		        = "Welririx.Billing.AccountNumberPopupApplet";
        private const string		m_SCREENTITLE				        = "Transfer Credits";
		private const int			m_WINDOWHEIGHT				        = 480;
		private const int			m_WINDOWWIDTH				        = 545;
		private const string        m_TOTALTRANSFERREDCREDITEditBox     = "ebTotalTransferredCredit";
		private const string        m_UNPAIDAMOUNTEditBox               = "ebUnpaidAmount";
        private const string        m_TRANSFERREDCREDITSGrid            = "grdTransferredCredit";
        private const string		m_TRANSFERCREDITSUserControlContainer = "uccTransferCredits";
        private const string		m_BILLTYPESDropDown			        = "ddbBillType";
        private const string		m_ACCOUNTNUMEditBox			        = "ebAccountNum";
		private const string        m_ACCOUNTNUMBEREditBox              = "ebAccountNumber";

		private const string		m_LINEITEMS						    = "Welririx.Billing.LineItemCollection";
		private const string		m_ACCOUNT						    = "Welririx.Billing.Account";

		private const string        m_SVGRIDDETAILSDATATABLE            = "GridDetailsDataTable";
		private const string        m_SVSELECTEDVALUEDropDownBox        = "SelectedValueOfDropDown";
		private const string        m_SVSOURCEACCOUNTKEY                = "SourceAccountKey";
		private const string        m_SVTARGETACCOUNTKEY                = "TargetAccountKey";

		#endregion

		#region Protected Methods declaration
		/// <summary>
		/// Returns the url of the specified page from the relative path of the ascx.
		/// <para>Call from: InsertView at the parent applet.</para>
		/// </summary>
		protected override string PageUrl 
		{
			get 
			{
				return base.PagePath + "/" + m_PAGEURL;
			}
		}

		/// <summary>
		/// Generic method to set default values to the applet and the controls.
		/// <para>Call from: InsertView in parent class.</para>
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result result				= Result.Success;

			result                      += base.SetDefaultValues();
			if(result.IsSuccess)
			{
				DataTable gridDetails   = new DataTable();
				SaveStateValue(m_SVGRIDDETAILSDATATABLE, gridDetails);
			}
			SaveStateValue(m_SVSELECTEDVALUEDropDownBox, NullDefault.StringDefault);

			SaveStateValue(m_SVSOURCEACCOUNTKEY, NullDefault.IntDefault);
			SaveStateValue(m_SVTARGETACCOUNTKEY, NullDefault.IntDefault);

			return result;
		}

		/// <summary>
		/// This method erases state variables that may be in use during this visual applet.
		/// It is called in order to free up the memory.
		/// <para>Calls From: OnBackgroundButtonClick in parent class.</para>
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();

			ClearStateValue(m_SVGRIDDETAILSDATATABLE);
			ClearStateValue(m_SVSELECTEDVALUEDropDownBox);

			ClearStateValue(m_SVSOURCEACCOUNTKEY);
			ClearStateValue(m_SVTARGETACCOUNTKEY);
		}

		#endregion

		#region Constructor Definations

		public TransferCreditsApplet()
        {
		}

		#endregion

		#region Public Methods Defination
		/// <summary>
		/// Only a positive account key is saved as the source. Any other value leaves the state
		/// value from SetDefaultValues.
		/// </summary>
		public Result InitView(int p_iAccountKey)
		{
			Result result			= Result.Success;

            if (p_iAccountKey > NullDefault.IntDefault)
            {
                SaveStateValue(m_SVSOURCEACCOUNTKEY, p_iAccountKey);
            }
			result					+= OpenModalWindow(PageUrl, m_WINDOWWIDTH, m_WINDOWHEIGHT, m_SCREENTITLE);

			return result;
		}

        /// <summary>
        /// This method triggers the Applet load for the application
        /// <para>Calls From: InsertView in parent class.</para>
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;
			object oAccountKey = GetStateValue(m_SVSOURCEACCOUNTKEY);

            result += base.InitialLoad();

			if (result.IsSuccess)
			{
				// InitialLoad needs a source key in state. The page is rendered only after the tab
				// title has been set.
				if (oAccountKey != null)
				{
                    int iAccountKey = (int)oAccountKey;
                    // Set the tab label.
                    result += this.SetViewTabTitle(m_SCREENTITLE);
				    if (result.IsSuccess)
				    {
						// Render the applet data.
						result += RenderTransferCreditPage(iAccountKey);

                    }
                }
                else 
                {
                    result += new Result(this, TransferCreditsApplet.ResultCodesApplet.NULLState, ResultSeverity.Error, "Null AccountKey in state in InitialLoad.");
				}

			}

			return result;
		}

		public Result OnAccountPopupSelect()
		{
			Result				result						= Result.Success;

			result					+= CallChildApplet(m_ACCOUNTNUMBERApplet, new EventDelegate(OnCloseAccountNumberPopup));
				
			return result;
		}

		/// <summary>
		/// The popup returns the grid state of the account search. The first selected row gives the
		/// target account key and number. The target key is saved only when the chosen account has
		/// unpaid charges, so a failed pick leaves the earlier target in place.
		/// </summary>
		public Result OnCloseAccountNumberPopup(params object[] p_objAccountNumber)
		{
			Result				result						= Result.Success;

			if (p_objAccountNumber != null && p_objAccountNumber.Length > 0)
			{
				if (p_objAccountNumber[0] is GridState)
				{
					DataTable dtBillTypes					= new DataTable();
					int iAccountKey							= NullDefault.IntDefault;
					int iSourceAccountKey					= NullDefault.IntDefault;
					object oSourceAccountKey				= null;
					
					GridState accountState					= ((GridState)p_objAccountNumber[0]); 
					if (accountState.SelectedRows.Count > 0)
					{
						iAccountKey							= Converter.CastToInt(accountState.SelectedRows[0].Cells.GetByInternalColumnID("AccountKey").Value);
						oSourceAccountKey					= GetStateValue(m_SVSOURCEACCOUNTKEY);
						if (oSourceAccountKey != null)
						{
							iSourceAccountKey				= Converter.CastToInt(oSourceAccountKey);
						}
						else
						{
							result += new Result(this, TransferCreditsApplet.ResultCodesApplet.NULLState, ResultSeverity.Error, "NULL AccountKey in State in OnCloseAccountNumberPopup().");
						}
						// A pick equal to the source account key is refused with
						// SAMETransferCreditAccount.
						if (result.IsSuccess && iSourceAccountKey != iAccountKey)
						{
							result							+= GetBillTypesForTransfer(iAccountKey, dtBillTypes);
							// An account with no unpaid line items gives an empty table and the
							// HASNOBillType message.
							if (result.IsSuccess && dtBillTypes.Rows.Count > NullDefault.IntDefault)
							{
								SaveStateValue(m_SVTARGETACCOUNTKEY, iAccountKey);
								result						+= PopulateDropDownWithBillType(dtBillTypes);

								if (result.IsSuccess)
								{
									result					+= SetControlValueContaining(m_ACCOUNTNUMEditBox, Converter.CastToString(accountState.SelectedRows[0].Cells.GetByInternalColumnID("Number").Value));
								}
							}
							else
							{
								result						+= DisplayMessage(m_SCREENTITLE, "HASNOBillType");
							}
						}
						else
						{
							result							+= DisplayMessage(m_SCREENTITLE, "SAMETransferCreditAccount");
						}
					}
				}
				else
				{
					result									+= new Result(this, TransferCreditsApplet.ResultCodesApplet.NULLGridState, ResultSeverity.Error,  "NULL GridState in OnCloseAccountNumberPopup().");
				}
			}

			return result;
		}

		/// <summary>
		/// This method handles the event raised when the selected value of the Dropdown box changes.
		/// Renders the total amount of unpaid Bill for the newly selected BillType at the 'UnpaidAmount' 
		/// EditBox.
		/// <para>Calls From: Applet handler.</para>
		/// </summary>
		/// <returns>Returns Result object.</returns>
		public Result OnDropDownTextChanged()
		{
			Result				result						= Result.Success;
			DataTable			dtBillTypes					= new DataTable();
			double				iTransferredCredit			= NullDefault.DoubleDefault;
			object				oTargetAccountKey			= GetStateValue(m_SVTARGETACCOUNTKEY);

			if (oTargetAccountKey != null)
			{
				int iTargetAccountKey							= Converter.CastToInt(oTargetAccountKey);

				result											+= GetBillTypesForTransfer(iTargetAccountKey, dtBillTypes);

				if (result.IsSuccess)
				{
					// The filter compares the integer key column with the dropdown's value as
					// quoted text. The value is not escaped, so it must be a plain key.
					object objPaidAmount						= dtBillTypes.Compute("Sum(gcAmount)", "gcBillTypeKey = '" + Converter.CastToString(base.GetControlValueContaining(m_BILLTYPESDropDown)) + "'");
					string sTransferredCredit					= Converter.CastToString(base.GetControlValueContaining(m_TOTALTRANSFERREDCREDITEditBox));
					if (!sTransferredCredit.Equals(NullDefault.StringDefault))
					{
						iTransferredCredit						= Converter.CastToDouble(sTransferredCredit);
					}
					// A blank total converts to the default value here, so any bill type with
					// charges passes this check.
					if (Converter.CastToDouble(objPaidAmount) >= Converter.CastToDouble(base.GetControlValueContaining(m_TOTALTRANSFERREDCREDITEditBox)))
					{
						result									+= base.SetControlValueContaining(m_UNPAIDAMOUNTEditBox, Converter.CastToDouble(objPaidAmount));
					}
					else
					{
						// This restores the value saved on the last accepted selection.
						result									+= base.SetControlValueContaining(m_BILLTYPESDropDown, GetStateValue(m_SVSELECTEDVALUEDropDownBox));
						if (result.IsSuccess)
						{
							result									+= DisplayMessage(m_SCREENTITLE, "LESSERUnpaidAmount");
						}
					}
				}
				// This runs after any revert, so the saved value always matches what the dropdown
				// shows at this point.
				SaveStateValue(m_SVSELECTEDVALUEDropDownBox, Converter.CastToString(base.GetControlValueContaining(m_BILLTYPESDropDown)));
			}
			else
			{
				result += new Result(this, TransferCreditsApplet.ResultCodesApplet.NULLState, ResultSeverity.Error, "NULL State in onDropDownTextChanged().");
			}
			return result;
		}

		/// <summary>
		/// This method processes the credit transfer when the user clicks the save button.
		/// <para>Calls From: Applet Handler.</para>
		/// </summary>
		/// <returns>Returns Result object.</returns>
		public Result OnSaveTransferCredits()
		{
			// Saving is refused unless the total transferred credit is greater than zero and no
			// larger than the unpaid amount shown for the chosen bill type. The transfer itself
			// runs only after both checks pass.
			Result				result							= Result.Success;
			decimal				iTotalTransfferedCredits		= NullDefault.DecimalDefault;
			bool				foundTransferBalanceAdjType		= true;

			if (ValidatePageControls())
			{
				object oTransfferedCreditAmount						= GetControlValueContaining(m_TOTALTRANSFERREDCREDITEditBox);
				if (oTransfferedCreditAmount != null)
				{
					iTotalTransfferedCredits						= Converter.ConvertToDecimal(oTransfferedCreditAmount);
				}
				else
				{
					result											+= new Result(this, TransferCreditsApplet.ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "NULL TransferredAmount object in OnSaveTransferCredits().");
				}
				if (result.IsSuccess)
				{
					// A blank or zero total is rejected here, so an empty grid never reaches the
					// transfer.
					if (iTotalTransfferedCredits > 0)
					{
						decimal				iUnpaidAmount							= Converter.ConvertToDecimal(base.GetControlValueContaining(m_UNPAIDAMOUNTEditBox));
						// The unpaid amount comes from the edit box filled in when a bill type was
						// picked. For example, a total of 60.00 against an unpaid amount of 50.00
						// shows the LESSERUnpaidAmount message and nothing is transferred.
						if (iTotalTransfferedCredits <= iUnpaidAmount)
						{
							result							+= ProcessTransferCredits(out foundTransferBalanceAdjType);
							if (result.IsSuccess)
							{
								// When the transfer succeeds but reports that no transfer balance
								// adjustment type was found, the window stays open and the user
								// gets a message instead of a refresh.
								if (foundTransferBalanceAdjType)
								{
									result							+= this.CloseModalView(true, "Refresh");
								}
								else
								{
									result							+= DisplayMessage(m_SCREENTITLE, "TransferBalanceAdjustmentRequired");
								}
							}
						}
						else
						{
							result								+= DisplayMessage(m_SCREENTITLE, "LESSERUnpaidAmount");
						}
					}
					else
					{
						result										+= DisplayMessage(m_SCREENTITLE, "MUSTBeNonZero");
					}
				}
			}

			return result;
		}

		/// <summary>
		/// This method handles the event raised when the user clicks the close button or the 'X' button on the
		/// modal view.
		/// <para>Calls From: Applet Handler.</para>
		/// </summary>
		/// <returns>Returns Result object.</returns>
		public Result OnClose()
		{
			Result				result						= Result.Success;

			result						+= this.CloseModalView(true, "Refresh");

			return result;
		}

		/// <summary>
		/// Only the first updated grid row is handled on each call. The new amount is written into
		/// the state table so that the column total can include it, and it is then kept or rolled
		/// back. Rules: the amount must not be negative, must not exceed that row's available
		/// credit, and, when an unpaid amount is shown, the sum of all amounts must not exceed it.
		/// Example: unpaid 100, rows at 40 and 50, second row changed to 70, total 110 &gt; 100, so
		/// the message is shown and the row goes back to 50.
		/// </summary>
		public Result OnUpdateTransferCreditsGrid()
		{
			Result				result						= Result.Success;
			double				dMaxApply					= NullDefault.DoubleDefault;
            string              sUnpaidAmount               = NullDefault.StringDefault;
            double              dOriginalTransferAmt        = NullDefault.DoubleDefault;
            object              oGridDetails                = GetStateValue(m_SVGRIDDETAILSDATATABLE);
            
            if (oGridDetails != null)
            {
                DataTable gridDetails                       = oGridDetails as DataTable;        

			    GridState dataGridState						= base.GetControlValueContaining(m_TRANSFERREDCREDITSGrid) as GridState;

			    if (dataGridState != null)
			    {
				    if (dataGridState.UpdatedRows.Count > 0)
				    {
					    // Validate that Apply is not greater than Credit Total.
                        DataRow[] dataRows                      = gridDetails.Select("gcTableKey = " + Converter.CastToInt(dataGridState.UpdatedRows[0].Cells["gcTableKey"].Value));
                        if (dataRows.Length > 0)
                        {
                            //Get the original amounts so that they are not changed
                            dOriginalTransferAmt                = Converter.CastToDouble(dataRows[0]["gcCreditAmount"]);

						    // The new value has to sit in the table before the Compute call, or
						    // the sum would still hold the old amount.
						    dataRows[0]["gcCreditAmount"]       = Converter.CastToDouble(dataGridState.UpdatedRows[0].Cells["gcCreditAmount"].Value);
						    // Every row gets a gcTableKey counted up from 1, so the filter
						    // "gcTableKey > 0" matches every credit row.
						    object objTotalCredits              = gridDetails.Compute("Sum(gcCreditAmount)", "gcTableKey > 0");

                            // Make sure that the total transfer amount is not greater than the unpaid charges.
                            sUnpaidAmount                       = Converter.CastToString(base.GetControlValueContaining(m_UNPAIDAMOUNTEditBox));

                            if (Converter.CastToDouble(dataRows[0]["gcCreditAmount"]) >= NullDefault.DoubleDefault)
                            {
                                    //If Unpaid Amount is not blank, then check that the Transfer Totals are not greater
                                    //than the combinded total of what can actually be applied.
                                    if (!sUnpaidAmount.Equals(NullDefault.StringDefault))
                                    {
                                        // A blank unpaid amount leaves dMaxApply at its default,
                                        // and the default value below means no cap is applied
                                        // against unpaid charges.
                                        dMaxApply                   = Converter.CastToDouble(sUnpaidAmount);
                                    }

						            if (Converter.CastToDouble(dataGridState.UpdatedRows[0].Cells["gcCreditAmount"].Value) <= Converter.CastToDouble(dataRows[0]["gcAvailableCredit"]))
						            {
                                        if (dMaxApply != NullDefault.DoubleDefault)
                                        {
                                            if (Converter.CastToDouble(objTotalCredits) <= dMaxApply)
							                {
                                                // Only on acceptance is the remembered amount
                                                // replaced with the new one. On every rejected path,
                                                // the write-back below restores the earlier value.
                                                dOriginalTransferAmt        = Converter.CastToDouble(dataRows[0]["gcCreditAmount"]);
								                result                      += base.SetControlValueContaining(m_TOTALTRANSFERREDCREDITEditBox, Converter.CastToDouble(objTotalCredits));
							                }
							                else
							                {
                                                result					+= DisplayMessage(m_SCREENTITLE, "LESSERUnpaidAmount");
							                }
                                        }
                                        else
                                        {
                                            dOriginalTransferAmt = Converter.CastToDouble(dataRows[0]["gcCreditAmount"]);
                                            result                      += base.SetControlValueContaining(m_TOTALTRANSFERREDCREDITEditBox, Converter.CastToDouble(objTotalCredits));
                                        }
						            }
                                    else
                                    {
                                        result += DisplayMessage(m_SCREENTITLE, "LESSERAvailableCredit");
                                    }
                            }
                            else
                            {
                                result                              += DisplayMessage(m_SCREENTITLE, "MUSTNOTBeNegative");
                            }


                            //If the Balance was not applicable or apply is negative then reset the row to the original data
                            dataRows[0]["gcCreditAmount"] = dOriginalTransferAmt;

						    //Save the data in the DataTable
                            gridDetails.AcceptChanges();

						    // Rebind to the grid.
						    result							+= BindGridWithGridDataTable(gridDetails);
                        
                        }
				    }
			    }
			    else
			    {
				    result									+= new Result(this, TransferCreditsApplet.ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "NOT FOUND Grid State in OnUpdateTransferCreditsGrid().");
			    }
            }
            else
            {
                result += new Result(this, TransferCreditsApplet.ResultCodesApplet.NULLState, ResultSeverity.Error, "NULL State in OnUpdateTransferCreditsGrid().");
            }
			return result;
		}



		#endregion
    
		#region Private Methods Defination
        /// <summary>
        /// The grid control is used when it can be found. Otherwise the data goes to its posted
        /// grid state.
        /// </summary>
        private Result BindGridWithGridDataTable(DataTable p_dtGridDetails)
        {
            Result result                       = Result.Success;
            Grid transferredCreditsGrid			= base.FindControl(m_TRANSFERREDCREDITSGrid) as Grid;

            if (transferredCreditsGrid != null)
            {
                result							+= transferredCreditsGrid.AddData(p_dtGridDetails);
            }
            else
            {
                GridState oGridState                = base.GetControlValueContaining(m_TRANSFERREDCREDITSGrid) as GridState;
                if (oGridState != null)
                {
                    result                          += oGridState.AddData(p_dtGridDetails);
                }
                else
                {
                    result							+= new Result(this, TransferCreditsApplet.ResultCodesApplet.NULLGridState, ResultSeverity.Error, "NULL Grid State in BindGridWithGridDataTable().");
                }
            }

            return result;
        }


		/// <summary>
		/// This method creates the columns required to build the BillTypes data table.
		/// <para>Calls From: GetBillTypesForTransfer.</para>
		/// </summary>
		/// <param name="p_dtBillTypes">Contains the data table that stores all the BillTypes and Amounts.</param>
		/// <returns>Returns Result object.</returns>
		/// <remarks>The resulting data table has the following structure.
		/// - gcLineItemKey		- Type long
		/// - gcAccountKey		- Type int
		/// - gcAcctTranNo		- Type long
		/// - gcAmount			- Type decimal
		/// - gcBillTypeKey		- Type int
		/// - gcBillType		- Type string
		/// </remarks>
		private Result CreateBillTypesTable(DataTable p_dtBillTypes)
		{
			Result				result							= Result.Success;

			// Create columns.
			p_dtBillTypes.Columns.Add("gcLineItemKey", typeof(Int64));
			p_dtBillTypes.Columns.Add("gcAccountKey", typeof(Int32));
			p_dtBillTypes.Columns.Add("gcAcctTranNo", typeof(Int64));
			p_dtBillTypes.Columns.Add("gcAmount", typeof(Decimal));
			p_dtBillTypes.Columns.Add("gcBillTypeKey", typeof(Int32));
			p_dtBillTypes.Columns.Add("gcBillType", typeof(string));			

			return result;
		}

		/// <summary>
		/// This method invokes a message box to render the message corresponding to Message ID
		/// passed in as the input message -  p_sMessageID at the bottom of the screen.  The title of the message box
		/// is passed  as p_sTitle.
		/// </summary>
		/// <param name="p_sTitle">The Header of the Message Box.</param>
		/// <param name="sMsgID">The Message ID key of the localized string.</param>
		/// <returns>Returns Result object.</returns>
		private Result DisplayMessage(string p_sTitle, string sMsgID)
		{
			Result				result						= Result.Success;
			string				msg							= null;

			// No message is shown when localized strings are not loaded or the message text is
			// empty. The load result is still returned.
			if (ServerApplication.Strings != null)
			{
				result									= ServerApplication.Strings.LoadLocalString(ref msg, this, sMsgID);
				if (result.IsSuccess && msg != null && msg.Length > 0)
				{
					OpenMessageBox(p_sTitle, msg);
				}
			}

			return result;
		}

		/// <summary>
		/// This method loads the BillTypes and the amount of each transaction in the params data table - p_dtBillTypes.
		/// <para>Calls From: OnCloseAccountNumberPopup, OnDropDownTextChanged.</para>
		/// </summary>
		/// <param name="p_iAccountKey">Contains the Account Number to load for. NULL for getting all. (Optional)</param>
		/// <param name="p_dtBillTypes">Contains the result.</param>
		/// <returns>Returns Result object.</returns>
		/// <remarks> The following procedure is followed.
		/// - Create the table BillTypes.
		/// - Get all the Unpaid Charges for the account.
		/// - Iterate thru each LineItem and Process each Transaction.
		/// - Create the data rows for each Transaction with LineItemKey, AccountKey, TransactionNumber, Amount and BillType.
		/// </remarks>
		private Result GetBillTypesForTransfer(int p_iAccountKey, DataTable p_dtBillTypes)
		{
			Result					result					= Result.Success;

			result											+= CreateBillTypesTable(p_dtBillTypes);
			if (result.IsSuccess)
			{
				ILineItemCollection unpaidLineItems			= NewComponent(m_LINEITEMS, CurrentUser) as ILineItemCollection;
				if (unpaidLineItems != null)
				{
					result									+= unpaidLineItems.LoadUnpaidLineItems(p_iAccountKey, NullDefault.IntDefault);
					if (result.IsSuccess)
					{
						if (unpaidLineItems.Count > 0)
						{
							foreach(ILineItem item in unpaidLineItems)
							{
								// Process all the transactions.
								foreach (IAccountTransaction tran in item.AccountTransactions)
								{
									try
									{
										p_dtBillTypes.Rows.Add(new object[]{item.LineItemKey, tran.Account.AccountKey, tran.TransactionNumber, tran.Amount, item.Bill.BillType.BillTypeKey, item.Bill.BillType.BillType});
									}
									catch (Exception ex)
									{
										result					+= new Result(this, TransferCreditsApplet.ResultCodesApplet.SYSTEMException, ResultSeverity.Error, ex.Message, ex);
									}
								}

								// Check for Type 4, Type 9 or Type 5 transactions.
								if (item.LineItemSetup.TypeIndicator == LineItemSetupTypeIndicator.Deposit || item.LineItemSetup.TypeIndicator == LineItemSetupTypeIndicator.Refund || item.LineItemSetup.TypeIndicator == LineItemSetupTypeIndicator.Payment)
								{
									// Process all the DepositTransaction.
									foreach (IDepositTransaction tran in item.DepositTransactions)
									{
										try
										{
											p_dtBillTypes.Rows.Add(new object[]{item.LineItemKey, tran.Account.AccountKey, tran.DepositTransactionNumber, tran.TransactionAmount, item.Bill.BillType.BillTypeKey, item.Bill.BillType.BillType});
										}
										catch (Exception ex)
										{
											result				+= new Result(this, TransferCreditsApplet.ResultCodesApplet.SYSTEMException, ResultSeverity.Error, ex.Message, ex);
										}
									}
								}
							}
						}

						// Changes are accepted even when no line items were found, leaving an
						// empty table with its columns in place.
						p_dtBillTypes.AcceptChanges();
					}
				}
				else
				{
					result									+= new Result(this, TransferCreditsApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error,  " Unable to create LineItemCollection object in GetBillTypesForTransfer().");
				}
			}

			return result;
		}

		/// <summary>
		/// This method loads the details for the account to be transferred. That is it invokes the load
		/// method for teh account only to display the account number.
		/// <para>Calls From: RenderTransferCreditPage.</para>
		/// </summary>
		/// <param name="p_iAccountKey">Contains the Account Number for which the Load call has to be invoked.</param> 
		/// <returns>Returns Result object.</returns>
		private Result LoadAccountNumber(int p_iAccountKey)
		{
			Result				result					= Result.Success;

			IAccount account								= NewComponent(m_ACCOUNT, CurrentUser) as IAccount;
			if (account != null)
			{
				account.AccountKey							= p_iAccountKey;
				result										+= account.LoadByKey();
				if (result.IsSuccess)
				{
					result									+= SetControlValue(m_ACCOUNTNUMBEREditBox, account.Number);
				}
			}
			else
			{
				result										+= new Result(this, TransferCreditsApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create Account Object in LoadAccountNumber().");
			}

			return result;
		}

		/// <summary>
		/// This method loads the transferred credits information for the account.
		/// <para>Calls From: RenderTransferCreditPage.</para>
		/// </summary>
		/// <param name="p_iAccountKey">Contains the Account Number for which the Load call has to be invoked.</param> 
		/// <returns>Returns Result object.</returns>
		private Result LoadTransferCredits(int p_iAccountKey)
		{
			Result				result						= Result.Success;
			DataTable           creditsDetails	            = new DataTable();

			result											+= PopulateCreditDetailsDataTable(out creditsDetails);
			if (result.IsSuccess)
			{
				result							+= BindGridWithGridDataTable(creditsDetails);					
			}
			

			return result;
		}

		/// <summary>
		/// This method loads the details of the unapplied credits of the source account and saves them in the state.
		/// <para>Calls From: LoadTransferCredits.</para>
		/// </summary>
		/// <returns>Returns Result object.</returns>
		/// <remarks>
		/// Column details in the resulting data table:
		/// - gcTableKey(int).
		/// - gcTranNo(int).
		/// - gcBillTypeKey(int).
		/// - gcBillType(string).
		/// - gcCreditType(string).
		/// - gcAvailableCredit(double).
		/// - gcCreditAmount(double).
		/// </remarks>
		private Result PopulateCreditDetailsDataTable(out DataTable p_dtCreditsDetails)
		{
			Result                  result						= Result.Success;
			DataTable               dtAppliedCreditDetails	    = new DataTable(); 
			int                     iCounter                    = 0;

			dtAppliedCreditDetails.Columns.Add("gcTableKey", typeof(int));
            dtAppliedCreditDetails.Columns.Add("gcTranNo", typeof(Int32));
			dtAppliedCreditDetails.Columns.Add("gcBillTypeKey", typeof(Int32));
			dtAppliedCreditDetails.Columns.Add("gcBillType", typeof(string));
			dtAppliedCreditDetails.Columns.Add("gcCreditType", typeof(string));
			dtAppliedCreditDetails.Columns.Add("gcAvailableCredit", typeof(double));
			dtAppliedCreditDetails.Columns.Add("gcCreditAmount", typeof(double));
			
			object oSourceAccount                           = GetStateValue(m_SVSOURCEACCOUNTKEY);

			IAccount sourceAccount							= NewComponent(m_ACCOUNT) as IAccount;				
			if (sourceAccount != null)
			{
				// The source key is read from state. When it is absent, the conversion decides
				// which account is loaded.
				sourceAccount.AccountKey				= Converter.CastToInt(oSourceAccount);
				result									+= sourceAccount.LoadByKey();
				if (result.IsSuccess && !result.IsNoDataFound)
				{
                    DataTable overPaymentDetails        = new DataTable();
					result								+= sourceAccount.GetAccountUnappliedOverPaymentsDetails(ref overPaymentDetails);
					if (result.IsSuccess)
					{
					    foreach (DataRow row in overPaymentDetails.Rows)
					    {
					        dtAppliedCreditDetails.Rows.Add(new object[]{(++iCounter), row["ParentTransNo"], row["BillTypeKey"], 
						                                                 row["BillType"], row["CreditType"], -1.0 * Converter.CastToDouble(row["AvailableAmount"]), NullDefault.DoubleDefault});	
			            dtAppliedCreditDetails.AcceptChanges();
					    }

                        DataTable creditAdjustmentDetails   = new DataTable();
                        result								+= sourceAccount.GetAccountUnappliedCreditAdjustmentDetails(ref creditAdjustmentDetails);
                        if (result.IsSuccess)
                        {
                            foreach (DataRow row in creditAdjustmentDetails.Rows)
                            {
                                dtAppliedCreditDetails.Rows.Add(new object[] { (++iCounter), row["ParentTransNo"], row["BillTypeKey"], 
						                                                     row["BillType"], row["CreditType"], -1.0 * Converter.CastToDouble(row["AvailableAmount"]), NullDefault.DoubleDefault});	
			                dtAppliedCreditDetails.AcceptChanges();
                            }
                        }                
					}
				}
			}
			else
			{
				result									+= new Result(this, TransferCreditsApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create Account object in PopulateCreditDetailsDataTable().");
			}
			// The table is handed back and saved to state even when loading failed, so later grid
			// edits and the save step always find a table.
			p_dtCreditsDetails								= dtAppliedCreditDetails;
			p_dtCreditsDetails.AcceptChanges();
			
			// Save in the state
			SaveStateValue(m_SVGRIDDETAILSDATATABLE, dtAppliedCreditDetails);	

			return result;
		}
		/// <summary>
		/// This method populates the BillType dropdown with the BillTypes of the target account's unpaid charges.
		/// <para>Calls From: OnCloseAccountNumberPopup.</para>
		/// </summary>
		/// <param name="p_dtBillTypes">Contains the AcctTranKeys and BillType info.</param>
		/// <returns>Returns Result object.</returns>
		private Result PopulateDropDownWithBillType(DataTable p_dtBillTypes)
		{
			Result				result							= Result.Success;
			DataTable			billTypeList					= p_dtBillTypes.DefaultView.ToTable(true, new string[]{"gcBillType"});
			double				iTransferredCredit				= NullDefault.DoubleDefault;

			// The bill-type user control is swapped in before the dropdown is looked up, so the
			// lookup finds the freshly loaded control.
			result												+= this.SwapView(m_TRANSFERCREDITSUserControlContainer, base.PagePath + m_TRANSFERCREDITSBILLTYPEAscx);
			if (result.IsSuccess)
			{
				if (billTypeList.Rows.Count > 0)
				{
					DropDownBox ddbBillType		= base.FindControl(m_BILLTYPESDropDown) as DropDownBox;
					if (ddbBillType != null)
					{
						// Populate the BillType dropdown with appropriate BillTypes.
						foreach (DataRow dataRow in billTypeList.Rows)
						{
							// Single quotes in the name are doubled so that the DataTable filter
							// string stays well formed.
							DataRow[] billTypeRows		                = p_dtBillTypes.Select("gcBillType = '" + Converter.CastToString((dataRow["gcBillType"] + "").Replace("'", "''") + "'"));
							if (billTypeRows.Length > 0)
							{
								string billTypeKey						= Converter.CastToString(billTypeRows[0]["gcBillTypeKey"]);
								ddbBillType.AddItem(new DropDownItem(billTypeKey, Converter.CastToString(dataRow["gcBillType"]), ""));
							}
						}
						// Get the max amount from the BillTypes.
						object amountToReapply					= p_dtBillTypes.Compute("Sum(gcAmount)", "gcBillTypeKey = '" + Converter.CastToString(ddbBillType.SelectedValue) + "'");
						string sTransferredCredit				= null;
						if (amountToReapply != null)
						{
							sTransferredCredit					= Converter.CastToString(base.GetControlValueContaining(m_TOTALTRANSFERREDCREDITEditBox));
							if (!sTransferredCredit.Equals(NullDefault.StringDefault))
							{
								iTransferredCredit					= Converter.CastToDouble(sTransferredCredit);
								if (iTransferredCredit > Converter.CastToDouble(amountToReapply))
								{
									result								+= DisplayMessage(m_SCREENTITLE, "LESSERUnpaidAmount");
									if (result.IsSuccess)
									{
										// Clearing the selection forces the user to pick a bill
										// type whose charges cover the total.
										ddbBillType.SelectedIndex				= -1;
									}
								}
								else
								{
									result								+= base.SetControlValue(base.GetDecoratedName(m_UNPAIDAMOUNTEditBox), Converter.CastToDouble(amountToReapply));
									if (result.IsSuccess)
									{
										SaveStateValue(m_SVSELECTEDVALUEDropDownBox, Converter.CastToString(ddbBillType.SelectedValue));
									}
								}
							}

						}
						else
						{
							result								+= new Result(this, TransferCreditsApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null AmountByBillTypes object in PopulateDropDownWithBillType().");
						}
					}
					else
					{
						result									+= new Result(this, TransferCreditsApplet.ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Dropdown control not Found in PopulateDropDownWithBillType().");
					}
				}
			}

			return result;
		}

		/// <summary>
		/// This method pieces all the required method calls to build the Transfer Credit page via Load methods.
		/// <para>Calls From: InitialLoad.</para>
		/// </summary>
		/// <param name="p_iAccountKey">Contains the account key for the account that needs a transfer of credit.</param>
		/// <returns>Returns Result object.</returns>
		private Result RenderTransferCreditPage(int p_iAccountKey)
		{
			Result				result						= Result.Success;

			// The credits grid is loaded before the account number, and the bill-type control is
			// swapped in only when both succeed.
			result											+= LoadTransferCredits(p_iAccountKey);
			if (result.IsSuccess)
            {
				result										+= LoadAccountNumber(p_iAccountKey);
			}

			if (result.IsSuccess)
			{
				result										+= this.SwapView(m_TRANSFERCREDITSUserControlContainer, base.PagePath + m_TRANSFERCREDITSBILLTYPEAscx);
			}

			return result;
		}

		/// <summary>
		/// This method processes the transferring of credits. Load the source account and transfer
		/// the credits to the target account.
		/// <para>Calls From: OnSaveTransferCredits.</para>
		/// </summary>
		/// <returns>Returns Result object.</returns>
		private Result ProcessTransferCredits(out bool foundTransferBalanceAdjType)
		{
			Result				result						= Result.Success;
			int					iTargetAccountKey			= NullDefault.IntDefault;
			int					iTargetBillTypeKey			= NullDefault.IntDefault;
			foundTransferBalanceAdjType						= true;

			object oTargetBillType							= base.GetControlValueContaining(m_BILLTYPESDropDown);
			if (oTargetBillType != null)
			{
				iTargetBillTypeKey							= Converter.CastToInt(oTargetBillType);
			}
			else
			{
				result										+= new Result(this, TransferCreditsApplet.ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "NULL Target BillType object in ProcessTransferCredits().");
			}


			if (result.IsSuccess)
			{
				// This state value holds the target account key set by the account popup.
				object oTargetAccount						= GetStateValue(m_SVTARGETACCOUNTKEY);
				if (oTargetAccount != null)
				{
					iTargetAccountKey						= Converter.CastToInt(oTargetAccount);
				}
				else
				{
					result									+= new Result(this, TransferCreditsApplet.ResultCodesApplet.NULLState, ResultSeverity.Error, "NULL Target AccountKey object in ProcessTransferCredits().");
				}
			}


			DataTable dataTable					        = new DataTable();
			if (result.IsSuccess)
			{
                object oGridDetailsDataTable                = GetStateValue(m_SVGRIDDETAILSDATATABLE);
                if (oGridDetailsDataTable != null)
                {
                    dataTable					            = oGridDetailsDataTable as DataTable;
                }
                else
                {
                    result									+= new Result(this, TransferCreditsApplet.ResultCodesApplet.NULLState, ResultSeverity.Error, "NULL State AppledCredits object in ProcessTransferCredits().");
                }
            }

            if (result.IsSuccess)
            {
				IAccount sourceAccount						= NewComponent(m_ACCOUNT) as IAccount;
				if (sourceAccount != null)
				{
					sourceAccount.AccountKey				        = Converter.CastToInt(GetStateValue(m_SVSOURCEACCOUNTKEY));
					result									+= sourceAccount.LoadByKey();
					// A source account that cannot be found skips the transfer without adding an
					// error.
					if (result.IsSuccess && !result.IsNoDataFound)
					{
						result									+= sourceAccount.TransferCredit(dataTable, iTargetAccountKey, iTargetBillTypeKey, out foundTransferBalanceAdjType);
					}
				}
				else
				{
					result										+= new Result(this, TransferCreditsApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create Account object in ProcessTransferCredits().");
				}
			}		

			return result;
		}

		#endregion
	}
}
