/*
 * Drives a modal screen that moves an account's unapplied credits onto one chosen bill type.
 * InitView stores the account key in state and opens the window. InitialLoad then fills the
 * account number, builds the credit grid table from the account's unapplied overpayments and
 * credit adjustments, and fills the target bill type drop-down from unpaid line items. The grid
 * table, the account key and the last accepted drop-down value are kept in applet state between
 * requests. Grid edits and drop-down changes are checked against limits, and
 * OnSaveReallocateCredits passes the edited table to the account component.
 */
namespace Welririx.Billing
{
    using System;
    using System.Data;
    using System.Web;
    using System.Resources;

    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;


    /// <summary>
    /// Defines the <see cref="Welririx.Billing.ReallocateCreditsApplet"/>.
    /// </summary>
    public class ReallocateCreditsApplet : Welririx.UI.Web.ChildVisualApplet
    {
        #region Protected Properties

        /// <summary>
        /// Gets the page url.
        /// </summary>
        protected override string PageUrl
        {
            // Joins the PagePath reported at run time to a fixed relative path, so the page
            // location follows whatever base path the host uses.
            get { return this.PagePath + "/TransferCreditsApplet/ReallocateCredits.aspx"; }
        }

        #endregion


        #region Public Methods
        /// <summary>
        /// The InitView.
        /// </summary>
        /// <param name="p_iAccountKey">The p_iAccountKey<see cref="int"/>.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        public Result InitView(int p_iAccountKey)
        {
            Result r = Result.Success;

            // The key is stored only when it is above NullDefault.IntDefault. Otherwise any key
            // already in state is kept, and InitialLoad reports a NULLState error if state holds
            // none.
            if (p_iAccountKey > NullDefault.IntDefault)
            {
                this.SaveStateValue(m_SVACCOUNTKEY, p_iAccountKey);
            }

            // The window opens even when no key was stored, so a missing key shows up later in
            // InitialLoad rather than here. The window is 545 wide and 480 high.
            r += base.OpenModalWindow(this.PageUrl, m_WINDOWWIDTH, m_WINDOWHEIGHT, m_SCREENTITLE);

            return r;
        }
        #endregion


        #region Protected Methods

        /// <summary>
        /// The SetDefaultValues.
        /// </summary>
        /// <returns>The <see cref="Result"/>.</returns>
        protected override Result SetDefaultValues()
        {
            Result r = Result.Success;

            // The base defaults run first, and the empty grid table is added only when they
            // succeed. Later GetStateValue reads then get a DataTable instead of null until
            // PopulateCreditDetailsDataTable replaces it.
            r += base.SetDefaultValues();

            if (r.IsSuccess)
            {
                DataTable dtGridDetailsDataTable = new DataTable();
                this.SaveStateValue(m_SVGRIDDETAILSDATATABLE, dtGridDetailsDataTable);
            }
            return r;
        }

        /// <summary>
        /// The CleanUpStateSettings.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            // Clears the three state keys this applet writes, so a later InitView starts without
            // the previous grid table, drop-down selection or account key.
            base.CleanUpStateSettings();

            this.ClearStateValue(m_SVGRIDDETAILSDATATABLE);
            this.ClearStateValue(m_SVSELECTEDVALUEDropDownBox);
            this.ClearStateValue(m_SVACCOUNTKEY);
        }

        /// <summary>
        /// The InitialLoad.
        /// </summary>
        /// <returns>The <see cref="Result"/>.</returns>
        protected override Result InitialLoad()
        {
            Result r = Result.Success;

            // The key is read from state before the base load runs. The cast below expects the int
            // that InitView stored.
            object objAccountKey = GetStateValue(m_SVACCOUNTKEY);
            r += base.InitialLoad();

            if (r.IsSuccess)
            {
                if (objAccountKey != null)
                {
                    int iAccountKey = (int)objAccountKey;
                    // The tab title is set before rendering, and a failure here skips
                    // RenderReAllocateCredits entirely.
                    r += base.SetViewTabTitle(m_SCREENTITLE);

                    if (r.IsSuccess)
                    {
                        r += this.RenderReAllocateCredits(iAccountKey);
                    }
                }
                else
                {
                    r += new Result(this,(int) ResultCodesApplet.NULLState, ResultSeverity.Error, "Null AccountKey in state in InitialLoad.");

                }
            }
            return r;
        }

        /// <summary>
        /// The OnDropDownTextChanged.
        /// </summary>
        /// <returns>The <see cref="Result"/>.</returns>
        public Result OnDropDownTextChanged()
        {
            Result r = Result.Success;
            double dUnpaidAmount
                = NullDefault.DoubleDefault;
            // A fresh table is needed because GetBillTypesToReallocate adds its columns to the
            // table it is given, and DataTable throws when the same column name is added twice.
            DataTable dtBillTypesTOReAllocate
                = new DataTable();


            object objAccountKey
                = GetStateValue(m_SVACCOUNTKEY);
            if (objAccountKey != null)
            {
                int iAccountKey
                    = Converter.CastToInt(objAccountKey);

                // Unpaid line items are reloaded on every change rather than kept in state, so the
                // sums come from the account's current data.
                r += GetBillTypesToReallocate
                        (iAccountKey, dtBillTypesTOReAllocate);

                if (r.IsSuccess)
                {
                    // Sums gcAmount over every row whose bill type key matches the drop-down's new
                    // value. The key is compared as quoted text inside the filter expression.
                    object objBillTypeUnpaidAmount =
                        dtBillTypesTOReAllocate.Compute
                            ("Sum(gcAmount)", "gcBillTypeKey = '" + Converter.CastToString(GetControlValueContaining(m_BILLTYPESDropDown))
                            + "'");

                    // dUnpaidAmount receives the total reallocated credit from this box. It stays
                    // at NullDefault.DoubleDefault when the box text equals
                    // NullDefault.StringDefault.
                    string sAmount = Converter.CastToString(GetControlValueContaining(m_TOTALREALLOCATEDCREDITEditBox));

                    if (!sAmount.Equals(NullDefault.StringDefault))
                    {
                        dUnpaidAmount = Converter.CastToDouble(sAmount);
                    }

                    // A bill type is accepted only when its unpaid total covers the credit already
                    // reallocated. Example: the total reallocated is 50 and the chosen bill type
                    // sums to 40; since 40 < 50, the else branch restores the previous choice.
                    if (Converter.CastToDouble(objBillTypeUnpaidAmount) >= dUnpaidAmount)
                    {
                        r += SetControlValueContaining(
                            m_UNPAIDAMOUNTEditBox, Converter.CastToDouble(objBillTypeUnpaidAmount)
                            );
                    }
                    else
                    {
  
                        // Puts back the value saved by PopulateDropDownWithBillType or by an
                        // earlier run of this method, then tells the user why the choice was
                        // refused.
                        r += SetControlValueContaining(
                            m_BILLTYPESDropDown, GetStateValue(m_SVSELECTEDVALUEDropDownBox)
                            );

                        if (r.IsSuccess)
                        {
                            r += DisplayMessage(m_SCREENTITLE, "LESSERUnpaidAmount");
                        }
                    }

                    // Saved after any revert, so state holds the last accepted selection. That is
                    // the value a later rejection restores.
                    this.SaveStateValue( m_SVSELECTEDVALUEDropDownBox
                                    , Converter.CastToString(GetControlValueContaining(m_BILLTYPESDropDown)) );
                }
            }
            else
            {
                r += new Result(this, (int)ResultCodesApplet.NULLState, ResultSeverity.Error, " NULL State in onDropDownTextChanged().");
            }
            return r;
        }

        /// <summary>
        /// The OnSaveReallocateCredits.
        /// </summary>
        /// <returns>The <see cref="Result"/>.</returns>
        public Result OnSaveReallocateCredits()
        {
            Result r = Result.Success;
            decimal dReAllocatedAmount = NullDefault.DecimalDefault;
            bool foundAdjLISetup = true;
        
            // When ValidatePageControls returns false, the method returns Success without saving
            // and without showing a message of its own.
            if (ValidatePageControls())
            {
                // Get the Re-Allocated Amount from the textBox.
                object objReAllocatedAmountFromTextBox = GetControlValueContaining(m_TOTALREALLOCATEDCREDITEditBox);


                //// Check if we have Re-Allocable Amount, if not issue a message to let user know this fact
                if (objReAllocatedAmountFromTextBox != null)
                {
                    // A blank box counts as zero. Text that is not numeric throws, so the page
                    // validators above are relied on to reject such input first.
                    dReAllocatedAmount = Converter.ConvertToDecimal(objReAllocatedAmountFromTextBox);
                }
                else
                {
                    // Assigned rather than added, so this error replaces the initial Success and
                    // blocks every step below.
                    r = new Result(this, (int)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "NULL Re-Allocated Amount object in OnSaveReallocateCredits().");
                }

                if (r.IsSuccess)
                {
                    // A total of zero or less is refused with the MUSTBeNonZero message before any
                    // state is read.
                    if (dReAllocatedAmount > 0)
                    {
                        r += ProcessReallocateCredits(out foundAdjLISetup);

                        if (r.IsSuccess)
                        {
                            // When the account component reports false, the window stays open and
                            // the TransferBalanceAdjustmentRequired message is shown. When it
                            // reports true, the modal closes and passes "Refresh" to its opener.
                            if (foundAdjLISetup == false)
                            {
                                r += DisplayMessage(m_SCREENTITLE, "TransferBalanceAdjustmentRequired");
                            }
                            else
                            {
                                r += this.CloseModalView(true, new object[] { "Refresh" });                            
                            }
                        }
                        else
                        {
                            // A SAMEBillType result becomes a user message and the result is reset
                            // to Success, so the caller sees no error and the window stays open
                            // for another choice. The message call's own result is not kept. Any
                            // other failure is returned as it is.
                            if (r.Code == (int)ResultCodesApplet.SAMEBillType)
                            {
                                this.DisplayMessage(m_SCREENTITLE, "SAMEBillType");
                                r = Result.Success;                            
                            }
                        }

                        
                    }
                    else
                    {
                        r += DisplayMessage(m_SCREENTITLE, "MUSTBeNonZero");
                    }
                }

            }
            return r;
        }

        /// <summary>
        /// The OnClose.
        /// </summary>
        /// <returns>The <see cref="Result"/>.</returns>
        public Result OnClose()
        {
            Result r = Result.Success;

            // Closes with the same "Refresh" argument as a successful save, so the opener is asked
            // to refresh even when nothing was saved.
            r += this.CloseModalView(true, new object[]{"Refresh"});

            return r;    
        }

        /// <summary>
        /// The OnUpdateReallocateCreditsGrid.
        /// </summary>
        /// <returns>The <see cref="Result"/>.</returns>
        public Result OnUpdateReallocateCreditsGrid()
        {

            Result r = Result.Success;
            //Get the grid details table from state
            object objGridDataTable = GetStateValue(m_SVGRIDDETAILSDATATABLE);

            if (objGridDataTable != null)
            {
                //get a dataTable object
                DataTable dtGridDataTable = objGridDataTable as DataTable;

                if (dtGridDataTable != null)
                {
                    // The posted grid value arrives as a GridState. Nothing happens when it is
                    // missing or no row was edited.
                    GridState gsReAllocateCreditGrid = GetControlValueContaining(m_REALLOCATECREDITSGrid) as GridState;

                    if (gsReAllocateCreditGrid != null && gsReAllocateCreditGrid.UpdatedRows.Count > 0 )
                    {

                        // Only the first updated row is handled. Its gcTableKey finds the matching
                        // row in the state table, where PopulateCreditDetailsDataTable numbered
                        // the rows from 1.
                        DataRow [] dRows = dtGridDataTable.Select("gcTableKey = " + Converter.CastToInt(gsReAllocateCreditGrid.UpdatedRows[0].Cells["gcTableKey"].Value));

                        if (dRows.Length > 0)
                        {
                            // The old amount is kept so the edit can be undone. It is replaced by
                            // the new amount only when every check below passes, and the
                            // write-back after the checks stores whichever value survived.
                            double dPrevCreditedValue = Converter.CastToDouble(dRows[0]["gcCreditAmount"]);

                            // The new amount is written into the table before the checks so that
                            // the total computed next includes it.
                            dRows[0]["gcCreditAmount"]
                                = Converter.CastToDouble(gsReAllocateCreditGrid.UpdatedRows[0].Cells["gcCreditAmount"].Value);



                            // gcTableKey starts at 1, so this filter covers every row and the sum
                            // is the grid-wide total including the edited row.
                            object totalValueDC = dtGridDataTable.Compute("Sum(gcCreditAmount)"
                                        , "gcTableKey > 0");

                            // Three checks run in order: the amount is not below
                            // NullDefault.DoubleDefault, it is not above the row's available
                            // credit, and the grid total is not above the unpaid amount shown for
                            // the chosen bill type. Example: the unpaid amount is 100, another row
                            // holds 30, and this row is edited to 80 with 90 available. The first
                            // two checks pass, but the total is 110, so LESSERUnpaidAmount is
                            // shown and the row goes back to its old amount.
                            if (Converter.CastToDouble(dRows[0]["gcCreditAmount"]) >= NullDefault.DoubleDefault)
                            {
                                if (Converter.CastToDouble(dRows[0]["gcCreditAmount"])
                                    <= Converter.CastToDouble(dRows[0]["gcAvailableCredit"]))
                                {

                                    if (Converter.CastToDouble(totalValueDC)
                                        <= Converter.CastToDouble(GetControlValueContaining(m_UNPAIDAMOUNTEditBox)))
                                    {
                                        // Only when all checks pass does the kept value become the
                                        // new amount and the total box receive the grid total.
                                        dPrevCreditedValue = Converter.CastToDouble(dRows[0]["gcCreditAmount"]);
                                        r += SetControlValueContaining(m_TOTALREALLOCATEDCREDITEditBox
                                                                , Converter.CastToDouble(totalValueDC));
                                    }
                                    else
                                    {
                                        r += DisplayMessage(m_SCREENTITLE, "LESSERUnpaidAmount");
                                    }
                                }
                                else
                                {
                                    r += DisplayMessage(m_SCREENTITLE, "LESSERAvailableCredit");
                                }
                            }
                            else
                            {
                                r += DisplayMessage(m_SCREENTITLE, "MUSTNOTBeNegative");
                            }
                            // Stores either the accepted new amount or the restored old one.
                            // AcceptChanges and rebinding then push that value back to the grid,
                            // so a rejected edit disappears from the screen.
                            dRows[0]["gcCreditAmount"] = dPrevCreditedValue;
                            dtGridDataTable.AcceptChanges();
                            r += BindGridWithGridDataTable(dtGridDataTable);
                        }
                    }
                }
                else
                {
                    r += new Result(this, (int)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, " NOT FOUND Grid State in OnUpdateReallocateCreditsGrid().");
                }
            }
            else
            {
                // Reached when the grid table is no longer in state, for example after
                // CleanUpStateSettings has run.
                r += new Result(this, (int)ResultCodesApplet.NULLState, ResultSeverity.Error, " NULL State in OnUpdateReallocateCreditsGrid().");
            }
            return r;
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// The BindGridWithGridDataTable.
        /// </summary>
        /// <param name="p_dtGridDataTable">The p_dtGridDataTable<see cref="DataTable"/>.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        private Result BindGridWithGridDataTable(DataTable p_dtGridDataTable)
        {
            Result r
                = Result.Success;

            // The live Grid control is used when FindControl finds it. Otherwise the posted
            // GridState receives the data, and an error is returned only when neither is
            // available.
            Welririx.UI.Web.Controls.Grid grdReAllocateCredits
                        = this.FindControl(m_REALLOCATECREDITSGrid)
                            as Welririx.UI.Web.Controls.Grid;

            if (grdReAllocateCredits != null)
            {
                r += grdReAllocateCredits.AddData(p_dtGridDataTable);
            }
            else
            {

                Welririx.UI.Web.Controls.GridState gsReAllocateCreditGrid 
                    = GetControlValueContaining(m_REALLOCATECREDITSGrid) as Welririx.UI.Web.Controls.GridState;
            
                if (gsReAllocateCreditGrid != null)
                {
                    r += gsReAllocateCreditGrid.AddData(p_dtGridDataTable);
                }
                else
                {    
                    r += new Result(this, (int)ResultCodesApplet.NULLGridState,
                            Welririx.Core.ResultSeverity.Error,
                            " NULL Grid State in BindGridWithGridDataTable().");
                }
            }
            return r;
        
        }

        /// <summary>
        /// The CreateBillTypesToReallocateTable.
        /// </summary>
        /// <param name="p_dtBillTypesToReallocate">The p_dtBillTypesToReallocate<see cref="DataTable"/>.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        private Result CreateBillTypesToReallocateTable
            (DataTable p_dtBillTypesToReallocate)
        {
            Result r
                = Result.Success;

            // Adds six columns to a table supplied by the caller, so the table must not already
            // have these columns. Every caller in this class passes a newly created table.
            p_dtBillTypesToReallocate.Columns.Add("gcLineItemKey", typeof(long));
            p_dtBillTypesToReallocate.Columns.Add("gcAccountKey", typeof(int));
            p_dtBillTypesToReallocate.Columns.Add("gcAcctTranNo", typeof(long));
            p_dtBillTypesToReallocate.Columns.Add("gcAmount", typeof(decimal));
            p_dtBillTypesToReallocate.Columns.Add("gcBillTypeKey", typeof(int));
            p_dtBillTypesToReallocate.Columns.Add("gcBillType", typeof(string));

            return r;
        }

        /// <summary>
        /// The DisplayMessage.
        /// </summary>
        /// <param name="p_sTitle">The p_sTitle<see cref="string"/>.</param>
        /// <param name="sMsgID">The sMsgID<see cref="string"/>.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        private Result DisplayMessage(string p_sTitle, string sMsgID)
        {
            Result r = Result.Success;
            string sErrorDetails = null;

            // When no string source is set, nothing is shown and Success is returned. Otherwise
            // the result of loading the string is returned, and the message box opens only when
            // non-empty text came back.
            if (ServerApplication.Strings != null)
            {
                r = ServerApplication.Strings.LoadLocalString(ref sErrorDetails, this, sMsgID);

                if (r.IsSuccess && sErrorDetails != null && sErrorDetails.Length > 0)
                {
                    Welririx.UI.Web.VisualApplet.OpenMessageBox(p_sTitle, sErrorDetails, this.Page);
                }
            }

            return r;
        }

        /// <summary>
        /// The GetBillTypesToReallocate.
        /// </summary>
        /// <param name="p_iAccountKey">The p_iAccountKey<see cref="int"/>.</param>
        /// <param name="p_dtBillTypesToReallocate">The p_dtBillTypesToReallocate<see cref="DataTable"/>.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        private Result GetBillTypesToReallocate(int p_iAccountKey, DataTable p_dtBillTypesToReallocate)
        {
            Result r = Result.Success;


            // Columns are added before the component is created, so even when creation fails the
            // caller gets a table with the expected columns and no rows.
            r += CreateBillTypesToReallocateTable(p_dtBillTypesToReallocate);


            if (r.IsSuccess)
            {
                
                ILineItemCollection lic
                    = this.NewComponent(m_LINEITEMS, this.CurrentUser)
                            as ILineItemCollection;

                if (lic != null)
                {
                    r += lic.LoadUnpaidLineItems(p_iAccountKey, NullDefault.IntDefault);

                    if (r.IsSuccess)
                    {
                        if (lic.Count > 0)
                        {
                            // Each account transaction of each line item becomes one row carrying
                            // that line item's bill type key and name. Later Compute sums over
                            // gcBillTypeKey therefore add up all of a bill type's transactions.
                            foreach (ILineItem li in lic)
                            {
                                // we need to get the total of the over paid/unpaid transactions
                                foreach (Welririx.Billing.IAccountTransaction iat in li.AccountTransactions)
                                {
                                    try
                                    {
                                        p_dtBillTypesToReallocate.Rows.Add(new object[]
                                                    {
                                                        li.LineItemKey
                                                        , iat.Account.AccountKey
                                                        , iat.TransactionNumber
                                                        , iat.Amount
                                                        , li.Bill.BillType.BillTypeKey
                                                        , li.Bill.BillType.BillType
                                                    });
                                    }
                                    catch (Exception ex)
                                    {
                                        // A row that fails to build adds an error to the returned
                                        // result, but the loops continue, so the remaining
                                        // transactions are still loaded.
                                        r += new Result(this, (int)ResultCodesApplet.SYSTEMException,
                                                        Welririx.Core.ResultSeverity.Error, ex.Message, ex);

                                    }
                                }

                                // we need to get the total Over paid/Unpaid deposit transactions

                                LineItemSetupTypeIndicator listi
                                                    = li.LineItemSetup.TypeIndicator;

                                // Deposit transactions are added only for Deposits, OutPutAsOpen
                                // and Refund setups. They become extra rows under the same line
                                // item and bill type.
                                if (listi == LineItemSetupTypeIndicator.Deposits
                                    || listi == LineItemSetupTypeIndicator.OutPutAsOpen
                                    || listi == LineItemSetupTypeIndicator.Refund)
                                {
                                    foreach (Welririx.Billing.IDepositTransaction idt in li.DepositTransactions)
                                    {
                                        try
                                        {
                                            p_dtBillTypesToReallocate.Rows.Add(new object[] 
                                                    {
                                                        li.LineItemKey
                                                        , idt.Account.AccountKey
                                                        , idt.DepositTransactionNumber
                                                        , idt.TransactionAmount
                                                        , li.Bill.BillType.BillTypeKey
                                                        , li.Bill.BillType.BillType
                                                    });
                                        }
                                        catch (Exception ex)
                                        {
                                            r += new Result(this, (int)ResultCodesApplet.SYSTEMException,
                                                            Welririx.Core.ResultSeverity.Error, ex.Message, ex);

                                        }
                                    }

                                }

                            }
                        }

                        // Runs whenever the load succeeded, even when no line items came back, so
                        // the rows are left with no pending changes.
                        p_dtBillTypesToReallocate.AcceptChanges();
                    }

                }
                else
                {
                    r += new Result(this, (int)ResultCodesApplet.NULLComponent,
                                    Welririx.Core.ResultSeverity.Error,
                                    " Unable to create LineItemCollection object in GetBillTypesToReallocate().");
                }
            }
            return r;
        }

        /// <summary>
        /// The LoadAccountNumber.
        /// </summary>
        /// <param name="p_iAccountKey">The p_iAccountKey<see cref="int"/>.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        private Result LoadAccountNumber(int p_iAccountKey)
        {
            Result r = Result.Success;

            IAccount a
                = this.NewComponent(m_ACCOUNT, this.CurrentUser) as IAccount;
            if (a != null)
            {
                // The key must be set on the component before LoadByKey. The account number is
                // written to the edit box only if that load succeeds.
                a.AccountKey = p_iAccountKey;
                r += a.LoadByKey();

                if (r.IsSuccess)
                {
                    r += base.SetControlValue(m_ACCOUNTNUMBEREditBox
                                            , a.Number);
                }
            }
            else
            {
                r += new Result(this, (int)ResultCodesApplet.NULLComponent,
                                Welririx.Core.ResultSeverity.Error,
                                "Unable to create Account Object in LoadAccountNumber().");
            }
            return r;
        }

        /// <summary>
        /// The LoadReAllocateCredits.
        /// </summary>
        /// <param name="p_iAccountKey">The p_iAccountKey<see cref="int"/>.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        private Result LoadReAllocateCredits(int p_iAccountKey)
        {
            Result r = Result.Success;

            // This instance is replaced through the out parameter. The account key used for the
            // grid is read from state inside PopulateCreditDetailsDataTable.
            DataTable dtTableToBind = new DataTable();

            // Let's construct the credit details DataTable
            r += this.PopulateCreditDetailsDataTable(out dtTableToBind);

            if (r.IsSuccess)
            {
                // Let's bind the grid with the result
               r += BindGridWithGridDataTable(dtTableToBind);
            }

            return r;
        }

        /// <summary>
        /// The PopulateDropDownWithBillType.
        /// </summary>
        /// <param name="p_dtBillTypesToReallocate">The p_dtBillTypesToReallocate<see cref="DataTable"/>.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        private Result PopulateDropDownWithBillType(DataTable p_dtBillTypesToReallocate)
        {
            Result r = Result.Success;

            // Get the distinct bill types
            DataTable dtBillTypeList
                = p_dtBillTypesToReallocate.DefaultView.ToTable(true, new string[] { "gcBillType" });

            //// Change the control and load
            r += base.SwapView(m_TRANSFERCREDITSUserControlContainer
                            , this.PagePath + m_REALLOCATECREDITSBILLTYPEAscx);

            // The bill type user control is swapped into the container first so that its drop-down
            // exists for FindControl. When there are no distinct bill type names, nothing more is
            // done.
            if (r.IsSuccess && dtBillTypeList.Rows.Count > 0)
            {
                Welririx.UI.Web.Controls.DropDownBox ddbBillTypes
                                = this.FindControl(m_BILLTYPESDropDown)
                                         as Welririx.UI.Web.Controls.DropDownBox;
                if (ddbBillTypes != null)
                {

                    foreach (DataRow drbtl in dtBillTypeList.Rows)
                    {
                        string sBillTypeFilter = Converter.CastToString(drbtl["gcBillType"]) ?? string.Empty;
                        // For each distinct name, the key comes from the first matching row, so
                        // two keys sharing one name produce a single item. Single quotes are
                        // doubled so that names containing them still parse in the filter.
                        DataRow[] drBillType = p_dtBillTypesToReallocate.Select("gcBillType = '"
                                                                    + sBillTypeFilter.Replace("'", "''") + "'");
                        
                        if ( drBillType.Length > 0)
                        {
                            string sBillTypeKey = Converter.CastToString(drBillType[0]["gcBillTypeKey"]);

                            ddbBillTypes.AddItem(new DropDownItem(sBillTypeKey
                                                , Converter.CastToString(drbtl["gcBillType"]), ""));
                        }
                    }

                    // The first unpaid amount shown is the sum for whichever item the drop-down
                    // selects after filling. That value is also saved as the last accepted
                    // selection, which OnDropDownTextChanged uses when it reverts.
                    object objBillTypeUnpaidAmount =
                        p_dtBillTypesToReallocate.Compute("Sum(gcAmount)"
                                                            , "gcBillTypeKey = '" + Converter.CastToString(ddbBillTypes.SelectedValue)
                        + "'");
                    this.SaveStateValue(m_SVSELECTEDVALUEDropDownBox, Converter.CastToString(ddbBillTypes.SelectedValue) );

                    r += base.SetControlValueContaining(
                        m_UNPAIDAMOUNTEditBox, Converter.CastToString(objBillTypeUnpaidAmount)
                        );
                }
                else
                {
                    r += new Result(this, (int)ResultCodesApplet.NOTFOUNDControl,
                                    Welririx.Core.ResultSeverity.Error,
                                    " Controll not Found in PopulateDropDownWithBillType().");
                }
            }
            return r;
        }

        /// <summary>
        /// The PopulateCreditDetailsDataTable.
        /// </summary>
        /// <param name="p_dtCreditsDetails">The p_dtCreditsDetails<see cref="DataTable"/>.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        private Result PopulateCreditDetailsDataTable(out DataTable p_dtCreditsDetails)
        {
            Result r = Result.Success;

            DataTable dtCreditsDetails = new DataTable();
            // Numbers the rows for gcTableKey. The counter is pre-incremented, so the first row
            // gets 1, and keys stay unique across both sources.
            int tableKey = 0;

            // create table
            dtCreditsDetails.Columns.Add("gcTableKey", typeof(int));
            dtCreditsDetails.Columns.Add("gcTranNo", typeof(int));
            dtCreditsDetails.Columns.Add("gcBillTypeKey", typeof(int));
            dtCreditsDetails.Columns.Add("gcBillType", typeof(string));
            dtCreditsDetails.Columns.Add("gcCreditType", typeof(string));
            dtCreditsDetails.Columns.Add("gcAvailableCredit", typeof(double));
            // OnUpdateReallocateCreditsGrid reads and writes these two double columns, and
            // ProcessReallocateCredits tests gcCreditAmount together with gcBillTypeKey.
            dtCreditsDetails.Columns.Add("gcCreditAmount", typeof(double));

            // Get the account key in custom state
            object objAccountKey
                = GetStateValue(m_SVACCOUNTKEY);

            IAccount acct
                = this.NewComponent(m_ACCOUNT, this.CurrentUser)
                        as IAccount;

            if (acct != null)
            {
                acct.AccountKey = Converter.CastToInt(objAccountKey);
                r += acct.LoadByKey();

                // Rows are added only when the account loaded and returned data. Otherwise the
                // table stays empty but is still returned and saved.
                if (r.IsSuccess && !r.IsNoDataFound)
                {
                    // Get accout credit unapplied over payment
                    DataTable dtAccountUnappliedCreditAdjustmentDetails
                            = new DataTable();

                    r += acct.GetAccountUnappliedOverPaymentsDetails
                                        ( out dtAccountUnappliedCreditAdjustmentDetails );

                    if (r.IsSuccess)
                    {
                        foreach (DataRow drAccountCredits
                                    in dtAccountUnappliedCreditAdjustmentDetails.Rows)
                        {
                            // Each overpayment becomes one row. AvailableAmount is negated, so a
                            // stored -25.00 shows as 25.00 available, and the reallocated amount
                            // starts at NullDefault.DoubleDefault for the user to edit.
                            dtCreditsDetails.Rows.Add(new object[]
                                                    {
                                                        ++tableKey
                                                        , drAccountCredits["ParentTransNo"]
                                                        , drAccountCredits["BillTypeKey"]
                                                        , drAccountCredits["BillType"]
                                                        , drAccountCredits["CreditType"]
                                                        , -Converter.CastToDouble(drAccountCredits["AvailableAmount"])
                                                        , NullDefault.DoubleDefault
                                                    }
                                                    );

                            // Calling AcceptChanges after each row leaves no pending changes in
                            // the table before it goes into state and into the grid.
                            dtCreditsDetails.AcceptChanges();
                        }

                        // Get accout credit unapplied adjustment
                        DataTable dtAccountUnappliedCreditAdjustments
                                = new DataTable();

                        // Credit adjustments are added after the overpayments and continue the
                        // same tableKey sequence. This happens only when the overpayment load
                        // succeeded.
                        r += acct.GetAccountUnappliedCreditAdjustmentDetails
                                    ( out dtAccountUnappliedCreditAdjustments);

                        if (r.IsSuccess)
                        {
                            foreach (DataRow drAccountCredits
                                        in dtAccountUnappliedCreditAdjustments.Rows)
                            {
                                dtCreditsDetails.Rows.Add(new object[]
                                                        {
                                                            ++tableKey
                                                            , drAccountCredits["ParentTransNo"]
                                                            , drAccountCredits["BillTypeKey"]
                                                            , drAccountCredits["BillType"]
                                                            , drAccountCredits["CreditType"]
                                                            , -Converter.CastToDouble(drAccountCredits["AvailableAmount"])
                                                            , NullDefault.DoubleDefault
                                                        }
                                                        );

                                dtCreditsDetails.AcceptChanges();
                            }
                        }
                    }
                }
            }
            else
            {
                r += new Result(this, (int)ResultCodesApplet.NULLComponent,
                                Welririx.Core.ResultSeverity.Error,
                                "Unable to create Account object in PopulateCreditDetailsDataTable().");
            }

           
            // The out value and the state entry refer to the same table object, whether or not
            // loading succeeded, so grid edits and the later save both work on this table.
            p_dtCreditsDetails = dtCreditsDetails;
            p_dtCreditsDetails.AcceptChanges();
            this.SaveStateValue(m_SVGRIDDETAILSDATATABLE, dtCreditsDetails);

            return r;
        }

        /// <summary>
        /// The ProcessReallocateCredits.
        /// </summary>
        /// <param name="foundAdjLISetup">The foundAdjLISetup<see cref="bool"/>.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        private Result ProcessReallocateCredits(out bool foundAdjLISetup)
        {
            Result r = Result.Success;

            int iAccountKey = NullDefault.IntDefault;
            int iTargetBillTypeKey = NullDefault.IntDefault;

            // Set before anything else so that every early return hands the caller true. Only
            // ReallocateCredit can change it.
            foundAdjLISetup = true;
            // Get the target bill type from the drop-down.
            object txtBillTypes
                = GetControlValueContaining(m_BILLTYPESDropDown);
            if ( txtBillTypes != null)
            {
                // The drop-down value is a bill type key from the items that
                // PopulateDropDownWithBillType added.
                iTargetBillTypeKey = Converter.CastToInt(txtBillTypes);
            }
            else
            {
                r = new Result(this, (int)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "NULL Re-Allocated Amount object in ProcessReallocateCredits().");
            }

            // Each step below runs only if all earlier steps succeeded. Errors are assigned rather
            // than added, so the first failure is the one returned.
            if (r.IsSuccess)
            {
            
                // Get the account key from state.
                object accountKey
                    = GetStateValue(m_SVACCOUNTKEY);
                if (accountKey != null)
                {
                    iAccountKey = Converter.CastToInt(accountKey);
                }
                else
                {
                    r = new Result(this, (int)ResultCodesApplet.NULLState, ResultSeverity.Error, "NULL State AccountKey object in ProcessReallocateCredits().");
                }
            }

            DataTable dtGridDataTable
                = new DataTable();

            if (r.IsSuccess)
            {
                object gridComputations
                    = GetStateValue(m_SVGRIDDETAILSDATATABLE);
                if (gridComputations != null)
                {
                    dtGridDataTable = gridComputations as DataTable;
                }
                else
                {
                    r = new Result(this, (int)ResultCodesApplet.NULLState, ResultSeverity.Error, "NULL State AccountKey object in ProcessReallocateCredits().");
                }
            }

            if (r.IsSuccess)
            {
                // Refuses any grid row that gives credit from the target bill type itself. Each
                // row whose amount exceeds NullDefault.DoubleDefault and whose bill type key
                // equals the target adds a SAMEBillType error. OnSaveReallocateCredits checks
                // r.Code for this value.
                foreach (DataRow drCreditDetails in dtGridDataTable.Rows)
                {
                    double dAmount
                        = Converter.CastToDouble(drCreditDetails["gcCreditAmount"]);
                    if (dAmount > NullDefault.DoubleDefault
                        && Converter.CastToInt(drCreditDetails["gcBillTypeKey"]) == iTargetBillTypeKey)
                    {       
                        r += new Result(this, (int)ResultCodesApplet.SAMEBillType,
                                        Welririx.Core.ResultSeverity.Error,
                                        " Target bill type cannot be same as source bill type.");
                    
                    }
                }
            }

            if (r.IsSuccess)
            {
                IAccount Acct
                    = this.NewComponent(m_ACCOUNT,this.CurrentUser) as IAccount;
                if (Acct != null)
                {
                    Acct.AccountKey
                        = iAccountKey;
                    r += Acct.LoadByKey();

                    // ReallocateCredit receives the whole grid table, including rows left at the
                    // default amount, together with the target bill type key.
                    if (r.IsSuccess && !r.IsNoDataFound)
                    {
                        r += Acct.ReallocateCredit(dtGridDataTable, iTargetBillTypeKey, out foundAdjLISetup);
                    }
                }
                else
                {
                    r += new Result(this, (int)ResultCodesApplet.NULLComponent,
                                    Welririx.Core.ResultSeverity.Error,
                                    "Unable to create Account object in ProcessReallocateCredits().");
                }
            }

            return r;
        }

        /// <summary>
        /// The RenderReAllocateCredits.
        /// </summary>
        /// <param name="p_iAccountKey">The p_iAccountKey<see cref="int"/>.</param>
        /// <returns>The <see cref="Result"/>.</returns>
        private Result RenderReAllocateCredits(int p_iAccountKey)
        {
            Result r = Result.Success;

            // Let's load the account detail
            r += LoadAccountNumber(p_iAccountKey);

            // Let's pre populate the credit grid
            if (r.IsSuccess)
            {
                // Each stage runs only after the previous one succeeded: first the account number,
                // then the credit grid, then the bill type drop-down.
                r += LoadReAllocateCredits(p_iAccountKey);
            }

            // Let's pre populate the re allocation bill type drop-down
            if (r.IsSuccess)
            {
                DataTable dtBillTypesToReAllocate
                        = new DataTable();

                // A new table is passed because GetBillTypesToReallocate adds its columns to
                // whatever table it is given.
                r += GetBillTypesToReallocate(p_iAccountKey, dtBillTypesToReAllocate);

                if (r.IsSuccess)
                {
                    // When the account has no unpaid line items, the drop-down is not loaded and
                    // the HASNOBillType message is shown instead.
                    if (dtBillTypesToReAllocate.Rows.Count > 0)
                    {
                        r += PopulateDropDownWithBillType(dtBillTypesToReAllocate);
                    }
                    else
                    {
                        r += DisplayMessage(m_SCREENTITLE, "HASNOBillType");

                    }
                }
            }
            
            return r;
        }
        #endregion
        /// <summary>
        /// Defines the <see cref="ResultCodesApplet" />.
        /// </summary>
        public struct ResultCodesApplet
        {
            /// <summary>
            /// Defines the NULLComponent.
            /// </summary>
            public static long NULLComponent = 0;

            /// <summary>
            /// Defines the NULLGridState.
            /// </summary>
            public static long NULLGridState = 1;

            /// <summary>
            /// Defines the NOTFOUNDControl.
            /// </summary>
            public static long NOTFOUNDControl = 2;

            /// <summary>
            /// Defines the NULLState.
            /// </summary>
            public static long NULLState = 3;

            /// <summary>
            /// Defines the SYSTEMException.
            /// </summary>
            public static long SYSTEMException = 4;

            /// <summary>
            /// Defines the SAMEBillType.
            /// </summary>
            public static long SAMEBillType = 5;
        }
        #region Private Fields constants
        /// <summary>
        /// Defines the m_PAGEURL.
        /// </summary>
        private const string m_PAGEURL = "TransferCreditsApplet/ReallocateCredits.aspx";

        /// <summary>
        /// Defines the m_REALLOCATECREDITSBILLTYPEAscx.
        /// </summary>
        private const string m_REALLOCATECREDITSBILLTYPEAscx = "/TransferCreditsApplet/TransferCreditsBillType.ascx";

        /// <summary>
        /// Defines the m_SCREENTITLE.
        /// </summary>
        private const string m_SCREENTITLE = "Reallocate Credits";

        /// <summary>
        /// Defines the m_WINDOWHEIGHT.
        /// </summary>
        private const int m_WINDOWHEIGHT = 480;

        /// <summary>
        /// Defines the m_WINDOWWIDTH.
        /// </summary>
        private const int m_WINDOWWIDTH = 545;



        #region Constants for Controls

        /// <summary>
        /// Defines the m_TOTALREALLOCATEDCREDITEditBox.
        /// </summary>
        private const string m_TOTALREALLOCATEDCREDITEditBox = "ebTotalReAllocatedCredit";

        /// <summary>
        /// Defines the m_UNPAIDAMOUNTEditBox.
        /// </summary>
        private const string m_UNPAIDAMOUNTEditBox = "ebUnpaidAmount";

        /// <summary>
        /// Defines the m_REALLOCATECREDITSGrid.
        /// </summary>
        private const string m_REALLOCATECREDITSGrid = "grdReAllocateCredits";

        /// <summary>
        /// Defines the m_TRANSFERCREDITSUserControlContainer.
        /// </summary>
        private const string m_TRANSFERCREDITSUserControlContainer = "uccTransferCredits";

        /// <summary>
        /// Defines the m_BILLTYPESDropDown.
        /// </summary>
        private const string m_BILLTYPESDropDown = "ddbBillType";

        /// <summary>
        /// Defines the m_ACCOUNTNUMBEREditBox.
        /// </summary>
        private const string m_ACCOUNTNUMBEREditBox = "ebAccountNumber";
        #endregion

        #region Constants for Components
        /// <summary>
        /// Defines the m_LINEITEMS.
        /// </summary>
        private const string m_LINEITEMS = "Welririx.Billing.LineItemCollection";

        /// <summary>
        /// Defines the m_ACCOUNT.
        /// </summary>
        private const string m_ACCOUNT = "Welririx.Billing.Account";
        #endregion

        #region Constants for State Variables
        /// <summary>
        /// Defines the m_SVGRIDDETAILSDATATABLE.
        /// </summary>
        private const string m_SVGRIDDETAILSDATATABLE = "GridDetailsDataTable";

        /// <summary>
        /// Defines the m_SVSELECTEDVALUEDropDownBox.
        /// </summary>
        private const string m_SVSELECTEDVALUEDropDownBox = "SelectedValueOfDropDown";

        /// <summary>
        /// Defines the m_SVACCOUNTKEY.
        /// </summary>
        private const string m_SVACCOUNTKEY = "AccountKey";

        #endregion
        #endregion


    }
}
