/*
 * Loads one account and opens a popup page showing either its transactions or its deposit
 * transactions, then fills that page's tabs on request. The Rule_Swap methods load a user control
 * into a tab and then fill its grid. The primary tabs bind a paged collection to a grid and rebind
 * it after every page. The summary tabs build a DataTable that groups consecutive transactions and
 * keeps a running balance. All methods share components that SetDefaultValues registers in
 * CompList under string IDs. InitView must set and load the Account component before any tab rule
 * reads its AccountKey.
 */
namespace Welririx.Billing
{
    #region Namespaces
    using System;
    using System.Data;
    using Welririx.Common;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;
    using Welririx.Core.Data.Paging;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Events;

    using Welririx.UI.Web.Controls;
    using Welririx.Property;
    #endregion

    /// <summary>
    /// TransactionGridPopupApplet
    /// </summary>
    /// <remarks>
    /// Shows the transaction and deposit transaction grids of an account in a popup window.
    /// </remarks>
    public class TransactionGridPopupApplet : ChildVisualApplet
    {    
        #region Const's

        /// <summary>
        /// Product family passed as the first argument to every filter and sort term that the two
        /// summary methods build.
        /// </summary>
        private const string m_sProductFamily = "Billing";
        #endregion

        #region Nested struct(s)
        /// <summary>
        /// Result code values exposed as named constants.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NULLComponentInCompList = 0L;
            public const long FAILEDOperation = 1L;
        }
        #endregion

        #region Member Variables

        /// <summary>
        /// Each moniker names the component type that NewComponent creates, and its paired ID is
        /// the key the component is stored and fetched under in CompList.
        /// </summary>
        private const string m_TransactionCollectionMoniker = "Welririx.Billing.AccountTransactionCollection";
        private const string m_TransactionCollection = "TransactionCollection";

        private const string m_DepositTransactionCollectionMoniker = "Welririx.Billing.DepositTransactionCollection";
        private const string m_DepositTransactionCollection = "DepositTransactionCollection";

        private const string m_AccountMoniker = "Welririx.Billing.Account";
        private const string m_Account = "Account";

        /// <summary>
        /// IDs for a second instance of each collection type. Only the summary methods use these,
        /// so their full, filtered loads leave the paged collections behind the primary grids
        /// unchanged.
        /// </summary>
        private const string m_Ext_TransactionCollection = "ExternalTransactionCollection";
        private const string m_Ext_DepositTransactionCollection = "ExternalDepositTransactionCollection";

        /// <summary>
        /// Moniker of the child applet that OnClickDepositTransactionNumber opens.
        /// </summary>
        private const string m_TransactionInfoviewerMoniker = "Welririx.Billing.TransactionInfoViewerApplet";
        #endregion

        protected override string PageUrl
        {
            get
            {
                // The trailing slash lets InitView append a page file name directly.
                return PagePath + "/";
            }
        }

        public TransactionGridPopupApplet()
        {   
        }
        
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }

        #region Navigation methods

        /// <summary>
        /// Loads an Account by key and launches a window.
        /// </summary>
        /// <param name="iAcctKey"></param>
        /// <param name="strTransactionType"></param>
        /// <returns></returns>
        public Result InitView(int iAcctKey, string strTransactionType)
        {
            Result rslt = Result.Success;

            // The Account component from SetDefaultValues receives the key here. Every tab rule
            // later reads AccountKey from this same instance, so this method must run before them.
            IAccount thisAccount = CompList.GetByID(m_Account) as IAccount;
            thisAccount.AccountKey = iAcctKey;
            // Results are combined with +=, so the checks below see the outcome of every step so
            // far.
            rslt += thisAccount.LoadByKey();
            
            // A window opens only when the load succeeded and found a row; otherwise the load
            // result is returned with no window.
            if (rslt.IsSuccess && !rslt.IsNoDataFound)
            {
                // Launch Transaction Grid Popup window
                if (strTransactionType.Equals("Transaction"))
                {
                    // The match is exact and case-sensitive. A type other than "Transaction" or
                    // "Deposit" opens nothing and still returns the load result.
                    rslt += OpenWindow(PageUrl + "TransactionGridPopup.aspx", 1050, 636);
                }
                else if (strTransactionType.Equals("Deposit"))
                {
                    // The deposit page is passed a smaller width and the same height as the
                    // transaction page.
                    rslt += OpenWindow(PageUrl + "DepositTransactionGridPopup.aspx", 950, 636);  
                }
            }		

            return rslt;
        }

        #endregion

        /// <summary>
        /// Assigns a new instance of the class to member variable component list.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result rslt = Result.Success;

            // The base defaults are set first, and the components are added only when that
            // succeeded.
            rslt += base.SetDefaultValues();

            if (rslt.IsSuccess)
            {
                // Each component is created for the current user. The ID given second is the key
                // that GetByID uses everywhere in this class.
                CompList.Add(NewComponent(m_TransactionCollectionMoniker, CurrentUser), 
                    m_TransactionCollection);

                CompList.Add(NewComponent(m_DepositTransactionCollectionMoniker, CurrentUser), m_DepositTransactionCollection);

                CompList.Add(NewComponent(m_AccountMoniker, CurrentUser), m_Account);

                // Second instances of both collection types, read only by SummarizeTransactions
                // and SummarizeDepositTransactions.
                CompList.Add(NewComponent(m_TransactionCollectionMoniker, CurrentUser),
                    m_Ext_TransactionCollection);

                CompList.Add(NewComponent(m_DepositTransactionCollectionMoniker, CurrentUser), m_Ext_DepositTransactionCollection);
	
            }

            return rslt;
        }

       
        /// <summary>
        /// Called on intial load only to load form data for the first time.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result rslt = Result.Success;

            rslt += base.InitialLoad();

            return rslt;
        }

        /// <summary>
        /// Fills the tab with the Transaction Grid and loads the account's transactions into it.
        /// </summary>
        /// <param name="keys">keys[0] - id passed from child applet.</param> 
        public Result Rule_SwapTransactionPrimary(params object[] keys)
        {
            Result rslt = Result.Success;
            // rslt is assigned rather than added, so the FillTab result replaces the initial
            // Success. The tab control must be loaded first, because PopulateTransGrid finds
            // grdTransactions by its decorated name.
            rslt = FillTab(VContext.SourceID, (string)keys[0], PagePath + @"/TransactionPrimary.ascx");

            // The collection is filtered only by the account key copied from the Account component
            // that InitView loaded.
            IAccountTransactionCollection trans = CompList.GetByID(m_TransactionCollection) as IAccountTransactionCollection;
            IAccount customer = CompList.GetByID(m_Account) as IAccount;
            trans.Account = customer.AccountKey;
            rslt += trans.Load();
            // The handler is attached before the first populate, so each later page of records
            // reaches the grid through AccountTransactions_AfterPage.
            trans.AfterPage += new EventHandler<PagerEventArgs>(AccountTransactions_AfterPage);
            rslt += PopulateTransGrid(trans);
            // Auto paging is enabled last, after the first page has already been bound.
            trans.EnableAutoPage();

            return rslt;
        }

        /// <summary>
        /// Triggered after the Collection has paged a new group of records
        /// </summary>
        /// <param name="sender"></param> 
        /// <param name="e"></param> 
        private void AccountTransactions_AfterPage(object sender, PagerEventArgs e)
        {
            // Event handlers return void, so a failed Result is raised as a ResultException rather
            // than lost.
            Result rslt = PopulateTransGrid((IAccountTransactionCollection)e.Pager);
            if (rslt.HasFailed)
                throw new ResultException(rslt);
        }

        /// <summary>
        /// Populate Transaction Grid
        /// </summary>
        /// <param name="transactions"></param>
        private Result PopulateTransGrid(IAccountTransactionCollection transactions)
        {
            Result rslt = Result.Success;
            Grid transGrid;

            // There are two paths. When the grid control is in the current control tree, data is
            // added to it directly. Otherwise the saved GridState found under the same decorated
            // name is filled and refreshed. If neither is found, Success is returned and nothing
            // is added.
            if ((transGrid = (Grid)FindControl(GetDecoratedName("grdTransactions"))) != null)
            {
                rslt += transGrid.AddData(transactions);
            }
            else
            {
                GridState data = GetControlValContaining(GetDecoratedName("grdTransactions")) as GridState;
                if (data != null)
                {
                    // On this path rslt is replaced, not combined, with the GridState result.
                    rslt = data.AddData(transactions, false, false); // yes clear existing data

                    // Since the passed collection is going to be implicity merged
                    // with the page's grid, it is essential that it be marked as clean.
                    ((IStateManager)transactions).SetClean();
                    // The refresh comes after SetClean, so the refreshed grid state reflects a
                    // collection that is already marked clean.
                    data.Refresh(true);
                }
            }

            return rslt;
        }

        /// <summary>
        /// Fills the tab with the Transaction Summary Grid and loads the summarized transactions into it.
        /// </summary>
        /// <param name="keys">keys[0] - id passed from child applet.</param> 
        public Result Rule_SwapTransactionSummary(params object[] keys)
        {
            Result rslt = Result.Success;

            // The grid is filled only when the tab loaded. A missing gdTransactionsSum control
            // leaves the result as FillTab returned it.
            rslt = FillTab(VContext.SourceID,(string)keys[0],PagePath + @"/TransactionSummary.ascx");

            if (rslt.IsSuccess)
            {
                Grid gridTransSummary = (Grid)FindControl(GetDecoratedName("gdTransactionsSum"));
                if (gridTransSummary != null)
                {
                    DataTable dt = new DataTable();
                    // SummarizeTransactions adds rows as positional arrays, so it depends on the
                    // column order created here.
                    CreateDataTableForSummary(dt);
                    rslt += SummarizeTransactions(dt);
                    // Rows are bound only if summarising succeeded; otherwise the partly built
                    // table is not shown.
                    if (rslt.IsSuccess)
                        rslt += gridTransSummary.AddData(dt);
                }
            }                
            return rslt;
        }

        /// <summary>
        /// Fills the tab with the Deposit Transaction Grid and loads the account's deposit transactions into it.
        /// </summary>
        /// <param name="keys">keys[0] - id passed from child applet.</param> 
        public Result Rule_SwapDepositTransactionPrimary(params object[] keys)
        {
            Result rslt = Result.Success;

            // Same sequence as Rule_SwapTransactionPrimary, using the deposit collection, the
            // DepositTransactionPrimary control and the gdDepositTransactions grid.
            rslt = FillTab(VContext.SourceID,(string)keys[0],PagePath + @"/DepositTransactionPrimary.ascx");
         
            IDepositTransactionCollection depTrans = CompList.GetByID(m_DepositTransactionCollection) as IDepositTransactionCollection;
            IAccount customer = CompList.GetByID(m_Account) as IAccount;			
            depTrans.Account = customer.AccountKey;
            rslt += depTrans.Load();
            // The handler is attached before the first populate and auto paging is enabled after
            // it, matching the transaction tab.
            depTrans.AfterPage += new EventHandler<PagerEventArgs>(DepTransactions_AfterPage);
            rslt += PopulateDepTransGrid(depTrans);
            depTrans.EnableAutoPage();

            return rslt;
        }

        /// <summary>
        /// Triggered after the Collection has paged a new group of records
        /// </summary>
        /// <param name="sender"></param> 
        /// <param name="e"></param> 
        private void DepTransactions_AfterPage(object sender, PagerEventArgs e)
        {
            // Converts a failed Result into a ResultException, because the handler cannot return
            // it.
            Result rslt = PopulateDepTransGrid((IDepositTransactionCollection)e.Pager);
            if (rslt.HasFailed)
            {
                throw new ResultException(rslt);
            }
        }

        /// <summary>
        /// Populate Deposit Transaction Grid
        /// </summary>
        /// <param name="transactions"></param>
        private Result PopulateDepTransGrid(IDepositTransactionCollection transactions)
        {
            Result rslt = Result.Success;
            Grid transGrid;

            // Same two paths as PopulateTransGrid: the live grid control if present, otherwise its
            // saved GridState.
            if ((transGrid = (Grid)FindControl(GetDecoratedName("gdDepositTransactions"))) != null)
            {
                rslt += transGrid.AddData(transactions);
            }
            else
            {
                GridState data = GetControlValContaining(GetDecoratedName("gdDepositTransactions")) as GridState;
                if (data != null)
                {
                    rslt = data.AddData(transactions, false, false); // yes clear existing data

                    // Since the passed collection is going to be implicity merged
                    // with the page's grid, it is essential that it be marked as clean.
                    ((IStateManager)transactions).SetClean();
                    data.Refresh(true);
                }
            }

            return rslt;
        }

        public Result Rule_SwapDepositTransactionSummary(params object[] keys)
        {
            Result rslt = Result.Success;

            // Mirrors Rule_SwapTransactionSummary with the DepositTransactionSummary control, the
            // gdDepositTransactionsSum grid and SummarizeDepositTransactions.
            rslt = FillTab(VContext.SourceID, (string)keys[0], PagePath + @"/DepositTransactionSummary.ascx");

            

            if (rslt.IsSuccess)
            {
                Grid gridTransSummary = (Grid) FindControl(GetDecoratedName("gdDepositTransactionsSum"));
                if (gridTransSummary != null)
                {
                    DataTable dt = new DataTable();
                    CreateDataTableForSummary(dt);
                    // The shared column layout from CreateDataTableForSummary also fits the
                    // deposit rows, which use the same five positions.
                    rslt += SummarizeDepositTransactions(dt);
                    if (rslt.IsSuccess)
                        rslt += gridTransSummary.AddData(dt);
                }
            }

            return rslt;
        }

        #region User Defined Functions

        /// <summary>
        /// Opens the transaction info viewer for the selected deposit transaction.
        /// </summary>
        public Result OnClickDepositTransactionNumber()
        {
            Result rslt = Result.Success;

            // The grid state is read by the plain control name, whereas the populate methods use
            // the decorated name.
            GridState state = (GridState)GetControlValueContaining("gdDepositTransactions");
            if (state != null)
            {
                // The selected row key gets a "D_" prefix before it is passed as the key argument
                // to the viewer applet. A null SelectedKey gives just "D_".
                string sTransactionKey = Converter.CastToString("D_" + state.SelectedKey);
                rslt += CallChildApplet(m_TransactionInfoviewerMoniker, null, sTransactionKey);
            }
            else
            {
                // A missing grid state is reported as an error Result rather than thrown.
                rslt += new Result(this,ExceptionEnum.UnexpectedNULL, ResultSeverity.Error, "Unable to find control gdDepositTransactions in OnClickDepositTransactionNumber().");
            }

            return rslt;
        }
       
        /// <summary>
        /// Creates a DataTable for transaction summary
        /// </summary>
        /// <param name="p_DataTable"></param>
        private void CreateDataTableForSummary(DataTable p_DataTable)
        {
            // A null table is ignored and gets no columns.
            if (p_DataTable != null)
            {
                // The summary methods add rows in this column order: display index, type text,
                // formatted date, group amount, running balance.
                p_DataTable.Columns.Add(new DataColumn("gcIndex", typeof(int)));
                p_DataTable.Columns.Add(new DataColumn("gcTransactionType", typeof(string)));
                p_DataTable.Columns.Add(new DataColumn("gcTransactionDate", typeof(string)));
                p_DataTable.Columns.Add(new DataColumn("gcGroupAmount", typeof(decimal)));
                p_DataTable.Columns.Add(new DataColumn("gcBalAmount", typeof(decimal)));
            }
        }
        
        /// <summary>
        /// Fills the summary table from the account's transactions
        /// </summary>
        /// <param name="p_DataTable"></param>
        /// <returns></returns>
        private Result SummarizeTransactions(DataTable p_DataTable)
        {
            // Groups consecutive account transactions into display rows. Each row holds the first
            // item's type and date, the group's total amount and the running balance up to the
            // group's last item.
            Result rslt = Result.Success;

            // Uses the separate external collection, so this unpaged load does not disturb the
            // collection behind the primary tab.
            IAccountTransactionCollection trans = (IAccountTransactionCollection)CompList.GetByID(m_Ext_TransactionCollection);
            IAccount customer = (IAccount)CompList.GetByID(m_Account);

            // If either component is missing, an error Result is added and the table stays empty.
            if (trans != null && customer != null)
            {
                DBOperativeCollection operativeFields = new DBOperativeCollection();
                DBOperativeCollection operativeOrders = new DBOperativeCollection();
                // Filters to transactions whose account equals the loaded key and whose IsInternal
                // value is not "Y".
                operativeFields.Add(new IDOperativeByCommonID(m_sProductFamily, "AccountTransaction.Account", ComparisonOperator.Equal, customer.AccountKey));
                operativeFields.Add(new IDOperativeByCommonID(m_sProductFamily, "AccountTransaction.IsInternal", ComparisonOperator.NotEqual, "Y"));
                // Ascending transaction-number order matters, because each item is compared with
                // the item just before it in the collection.
                operativeOrders.Add(new IDOperativeByCommonID(m_sProductFamily, "AccountTransaction.TransactionNumber", OrderByDirection.Ascending));
                trans.MaxRecords = 0;
                rslt += trans.Load(null, operativeFields, operativeOrders);

                // A failed or empty load leaves the table with no rows and returns the load
                // result.
                if (rslt.IsSuccess && trans.Count > 0)
                {
                    // iRowCounter indexes the collection. iDisplayRowCounter counts the rows
                    // already added, so the open group is always the row at gcIndex
                    // iDisplayRowCounter - 1.
                    int iRowCounter = 0;
                    int iDisplayRowCounter = 0;
                    foreach (IAccountTransaction item in trans)
                    {
                        bool bSummaryLine = false;
                        bool bSubLine = false;
                        string strTrans = string.Empty;
                        string strDate = string.Empty;
                        decimal dAmount = 0; 
                        strTrans = item.TransactionTypeInString;

                        //get user culture and date format
                        string dateFormat = string.Format("{0} {1}",
                            Config.CultureInfo.ShortDatePattern, Config.CultureInfo.ShortTimePattern);

                        // The grouping test compares these formatted strings, so two transactions
                        // whose date and time format identically count as the same date.
                        strDate = item.TransactionDateTime.ToString(dateFormat);
                        dAmount = item.Amount;

                        // First record
                        if (iRowCounter == 0)
                            bSummaryLine = true;

                        else
                        {
                            // A new group starts at the first of these checks that matches, in
                            // order: the penalty, payment or bill key is above 1 and differs from
                            // the previous item's, or the formatted date differs. Keys of 1 or
                            // below never start a group by themselves.
                            IAccountTransaction thisTrans = (IAccountTransaction)trans[iRowCounter - 1];
                            string strDatePrev = thisTrans.TransactionDateTime.ToString(dateFormat);
                            // summary line for penalty enabled
                            if (!bSummaryLine && item.Penalty.PenaltyKey > 1 && item.Penalty.PenaltyKey != thisTrans.Penalty.PenaltyKey)
                            {
                                bSummaryLine = true;
                            }
                            
                            if (!bSummaryLine && item.Payment.PaymentKey > 1 && item.Payment.PaymentKey != thisTrans.Payment.PaymentKey)
                            {
                                bSummaryLine = true;
                            }

                            if (!bSummaryLine && item.LineItem.Bill.BillKey > 1 && item.LineItem.Bill.BillKey != thisTrans.LineItem.Bill.BillKey)
                            {
                                bSummaryLine = true;
                            }

                            if (!bSummaryLine && !strDate.Equals(strDatePrev))
                            {
                                bSummaryLine = true;
                            }

                            // Any item that does not start a group is folded into the open row.
                            if (!bSummaryLine)
                                bSubLine = true;                            
                        }

                        // Summary Line
                        if (bSummaryLine)
                        {
                            // A new row's balance is its own amount plus the previous row's
                            // balance. Example: amounts 100 and 20 on the same date and keys, then
                            // -50 on a later date. Row 0 starts with group 100 and balance 100.
                            // The 20 is a sub line, giving group 120 and balance 120. The -50
                            // opens row 1 with group -50 and balance -50 + 120 = 70.
                            if (iDisplayRowCounter > 0)
                            {
                                DataRow[] rows = p_DataTable.Select("gcIndex = " + (iDisplayRowCounter - 1));
                                if (rows.Length > 0)
                                {
                                    DataRow row = rows[0];
                                    dAmount += (decimal)row["gcBalAmount"];
                                }
                            }
                            
                            // item.Amount seeds gcGroupAmount, and dAmount, which already includes
                            // the prior balance, goes into gcBalAmount.
                            p_DataTable.Rows.Add(new object[] { iDisplayRowCounter, strTrans, strDate, item.Amount, dAmount});
                        }
                        else if (bSubLine)
                        {
                            DataRow[] rows = p_DataTable.Select("gcIndex = " + (iDisplayRowCounter - 1));
                            if (rows.Length > 0)
                            {
                                DataRow row = rows[0];
                                row.BeginEdit();
                                // A sub line adds its amount to both the group total and the
                                // balance, so the balance stays cumulative through this item.
                                row["gcGroupAmount"] = (decimal)row["gcGroupAmount"] + item.Amount;
                                row["gcBalAmount"] = (decimal)row["gcBalAmount"] + dAmount;
                                row.EndEdit();
                            }
                        }

                        // Changes are committed after every item, before the next lookup by
                        // gcIndex.
                        p_DataTable.AcceptChanges();
                        iRowCounter++;   
                        // Only a new row advances the display index; sub lines leave it unchanged.
                        if (bSummaryLine)
                            iDisplayRowCounter++;    
                    }
                }
            }
            else
            {
                // The table stays empty and the error is returned alongside any earlier result.
                rslt += new Result(this, 0, ResultSeverity.Error, "TransactionCollection is null in SummarizeTransactions().");   
            }

            return rslt;
        }

        /// <summary>
        /// Fills the summary table from the account's deposit transactions
        /// </summary>
        /// <param name="p_DataTable"></param>
        /// <returns></returns>
        private Result SummarizeDepositTransactions(DataTable p_DataTable)
        {
            // Same grouping and running balance as SummarizeTransactions, but over deposit
            // transactions using TransactionAmount, and with no penalty check. A new row starts on
            // a changed payment key, bill key or formatted date.
            Result rslt = Result.Success;

            // Reads the external deposit collection, keeping the paged one behind the primary
            // deposit grid unchanged.
            IDepositTransactionCollection trans = (IDepositTransactionCollection)CompList.GetByID(m_Ext_DepositTransactionCollection);
            IAccount customer = (IAccount)CompList.GetByID(m_Account);

            if (trans != null && customer != null)
            {
                DBOperativeCollection operativeFields = new DBOperativeCollection();
                DBOperativeCollection operativeOrders = new DBOperativeCollection();
                // Filters to the loaded account and excludes rows whose IsInternal is "Y".
                operativeFields.Add(new IDOperativeByCommonID(m_sProductFamily, "DepositTransaction.Account", ComparisonOperator.Equal, customer.AccountKey));
                operativeFields.Add(new IDOperativeByCommonID(m_sProductFamily, "DepositTransaction.IsInternal", ComparisonOperator.NotEqual, "Y"));
                // Ascending DepositTransactionNumber order is needed because each item is compared
                // with its predecessor.
                operativeOrders.Add(new IDOperativeByCommonID(m_sProductFamily, "DepositTransaction.DepositTransactionNumber", OrderByDirection.Ascending));
                trans.MaxRecords = 0;
                rslt += trans.Load(null, operativeFields, operativeOrders);

                // A failed or empty load leaves the table empty.
                if (rslt.IsSuccess && trans.Count > 0)
                {
                    int iRowCounter = 0;
                    int iDisplayRowCounter = 0;
                    foreach (IDepositTransaction item in trans)
                    {
                        bool bSummaryLine = false;
                        bool bSubLine = false;
                        string strTrans = string.Empty;
                        string strDate = string.Empty;
                        decimal dAmount = 0;
                        strTrans = item.TransactionTypeInString;

                        //get user culture and date format
                        string dateFormat = string.Format("{0} {1}",
                            Config.CultureInfo.ShortDatePattern, Config.CultureInfo.ShortTimePattern);

                        strDate = item.TransactionDateTime.ToString(dateFormat);
                        dAmount = item.TransactionAmount;

                        // First record
                        if (iRowCounter == 0)
                            bSummaryLine = true;

                        else
                        {
                            // The previous item in collection order; its formatted date and keys
                            // decide whether this item starts a group.
                            IDepositTransaction thisTrans = (IDepositTransaction)trans[iRowCounter - 1];
                            string strDatePrev = thisTrans.TransactionDateTime.ToString(dateFormat);

                            // This first check needs no !bSummaryLine guard, because the flag is
                            // still false at this point.
                            if (item.Payment.PaymentKey > 1 && item.Payment.PaymentKey != thisTrans.Payment.PaymentKey)
                            {
                                bSummaryLine = true;
                            }

                            if (!bSummaryLine && item.LineItem.Bill.BillKey > 1 && item.LineItem.Bill.BillKey != thisTrans.LineItem.Bill.BillKey)
                            {
                                bSummaryLine = true;
                            }

                            if (!bSummaryLine && !strDate.Equals(strDatePrev))
                            {
                                bSummaryLine = true;
                            }

                            // Items that start no group are added to the open row below.
                            if (!bSummaryLine)
                                bSubLine = true;
                        }

                        // Summary Line
                        if (bSummaryLine)
                        {
                            // The new row's balance adds this amount to the previous row's
                            // balance, exactly as in SummarizeTransactions.
                            if (iDisplayRowCounter > 0)
                            {
                                DataRow[] rows = p_DataTable.Select("gcIndex = " + (iDisplayRowCounter - 1));
                                if (rows.Length > 0)
                                {
                                    DataRow row = rows[0];
                                    dAmount += (decimal)row["gcBalAmount"];
                                }
                            }

                            // TransactionAmount seeds the group total, and dAmount becomes the
                            // running balance.
                            p_DataTable.Rows.Add(new object[] { iDisplayRowCounter, strTrans, strDate, item.TransactionAmount, dAmount });
                        }
                        else if (bSubLine)
                        {
                            DataRow[] rows = p_DataTable.Select("gcIndex = " + (iDisplayRowCounter - 1));
                            if (rows.Length > 0)
                            {
                                DataRow row = rows[0];
                                row.BeginEdit();
                                // A sub line adds its amount to both the group total and the
                                // running balance of the open row.
                                row["gcGroupAmount"] = (decimal)row["gcGroupAmount"] + item.TransactionAmount;
                                row["gcBalAmount"] = (decimal)row["gcBalAmount"] + dAmount;
                                row.EndEdit();
                            }
                        }

                        // Committed per item, so the next Select sees the updated row.
                        p_DataTable.AcceptChanges();
                        iRowCounter++;
                        // Only rows that start a group advance the display index.
                        if (bSummaryLine)
                            iDisplayRowCounter++;
                    }
                }
            }
            else
            {
                // Added to the result; the table is left without rows.
                rslt += new Result(this, 0, ResultSeverity.Error, "DepositTransactionCollection is null in SummarizeDepositTransactions().");
            }

            return rslt;
        }
        #endregion
    }
}
