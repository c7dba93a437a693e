/*
 * Builds the DataTables behind the account viewer's grids and handles the row icons of its
 * delinquency grid. One-off charges are read from a DataSet, paired with the bill number found
 * through their line item, and shown in a user control that is swapped into a new container.
 * Account services become summary rows with a status, an action date and meter details from an
 * asset-type overload of GetMeterInfo. The delinquency, collection and lien loaders query an
 * AccountDelinquencyCollection for the account held in CompList under m_COMPID_AccountView, while
 * collection history reads a collection already stored in CompList. Each loader writes its table's
 * columns first and then adds rows positionally, so row arrays must follow the schema's column
 * order.
 */
using System;
using System.Web.UI;
using System.Data;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core.Business;
using Welririx.Resources;
using Welririx.Billing;
using Welririx.AssetManagement;
using Welririx.AssetManagement.Water;
using Welririx.AssetManagement.Sewer;
using Welririx.AssetManagement.Storm;
using ResXManager = Welririx.Core.LocalStrings;

namespace Welririx.Billing
{
    public partial class AccountInformationViewerApplet : InfoViewerApplet
    {
        /// <summary>
        /// Fills the one-off charge detail grid from the first table of p_OneoffCharge and returns
        /// the combined Result of every lookup and UI step. It expects columns ONEOFFCHARGEKEY,
        /// CHARGEDBY, LINEITEM, Description, CHARGEDDTTM, QUANTITY and AMOUNT in that table. For
        /// each charge it finds the line item key, loads the line item, and takes the bill number
        /// from the line item's bill. It then adds the detail container, swaps the detail view into
        /// it and binds the table to grdServiceCharge.
        /// </summary>
        private Result RenderOneoffChargesDetail(DynamicGUI p_objDynamicGUI, IAccount oAccount, DataSet p_OneoffCharge)
        {
            Result r = Result.Success;
            // Both components come from the monikers held by the applet; the two null checks below
            // turn a failed creation into a ComponentIsNull error instead of an exception.
            IAccountTransaction objAccountTransaction = NewComponent(m_ACCOUNTTRANSACTIONMoniker, this.CurrentUser) as IAccountTransaction;
            ILineItem objLineItem = NewComponent(m_LINEITEMMoniker, this.CurrentUser) as ILineItem;

            if (objAccountTransaction != null)
            {
                if (objLineItem != null)
                {
                    DataTable dt = new DataTable();
                    // The schema has to exist before any row is added, because rows are added as
                    // object arrays matched to columns by position.
                    CreateSchemaForOneoffChargeDataTable(dt);

                    // These are declared outside the loop and reused for every charge row, so each
                    // row's values overwrite the previous row's.
                    long i_LineItemKey = NullDefault.LongDefault;
                    string strBillNumber = NullDefault.StringDefault;

                    try
                    {
                        foreach (DataRow dataRow in p_OneoffCharge.Tables[0].Rows)
                        {                            
                            // The line item key comes back through the ref argument;
                            // ONEOFFCHARGEKEY is cast to int for the lookup.
                            r += objAccountTransaction.GetLineItemKeyForOneoffCharge(Converter.CastToInt(dataRow["ONEOFFCHARGEKEY"]), ref i_LineItemKey);
                            if (r.IsSuccess)
                            {
                                // The same line item object serves every row, so it is cleared
                                // before LineItemKey is set and it is loaded again.
                                r += objLineItem.Clear();
                            }
                            if (r.IsSuccess)
                            {
                                objLineItem.LineItemKey = i_LineItemKey;
                                r += objLineItem.LoadByKey();                                    

                                if (r.IsSuccess)
                                {
                                    // Only a bill key above 1 counts as a real bill; a line item
                                    // whose bill key is 1 or less gets NullDefault.StringDefault
                                    // in the Bill column.
                                    if (objLineItem.Bill.BillKey > 1)
                                    {
                                        strBillNumber = Converter.CastToString(objLineItem.Bill.BillNumber);
                                    }
                                    else
                                    {
                                        strBillNumber = NullDefault.StringDefault;
                                    }
                                }
                                else
                                {
                                    r += new Result(
                                        (object)this,
                                        0x4L,
                                        ResultSeverity.Error,
                                        "Unable to Load Line Item for given key in DisplayDetailOneoffCharges().");
                                }
                            }
                            else
                            {
                                r += new Result(
                                    (object)this,
                                    0x4L,
                                    ResultSeverity.Error,
                                    "Unable to Get LineItem Key For Service Charge in DisplayDetailOneoffCharges().");
                            }

                            string strChargedby = Converter.CastToString(dataRow["CHARGEDBY"]);                            
                            // The order of these values matches
                            // CreateSchemaForOneoffChargeDataTable: charge, description, charged
                            // by, date as text, quantity, amount, bill number, and the charge key
                            // as text.
                            dt.Rows.Add(new object[]
                            {                                
                                Converter.CastToString(dataRow["LINEITEM"]),
                                Converter.CastToString(dataRow["Description"]),
                                strChargedby,                                
                                Converter.CastToString(dataRow["CHARGEDDTTM"]),
                                Converter.CastToDouble(dataRow["QUANTITY"]),
                                Converter.CastToDouble(dataRow["AMOUNT"]),                                
                                strBillNumber,
                                Converter.CastToString(dataRow["ONEOFFCHARGEKEY"])
                            });
                        }

                        // The container is built only after every row has been read. Its ID is
                        // passed through GetDecoratedName to SwapView, which loads the service
                        // charge detail .ascx into it.
                        UserControlContainer udrcDetail = new UserControlContainer();
                        udrcDetail.ID = "uccDetailOneoffCharge";
                        udrcDetail.Style.Add("left", "38");
                        udrcDetail.ResizesToContent = true;
                        udrcDetail.FollowsRightEdge = true;
                        // The container is added to the dynamic GUI before SwapView, so the view
                        // has a container to be loaded into.
                        r += p_objDynamicGUI.AddUserContrlContainer(udrcDetail);
                        r += SwapView(
                            GetDecoratedName("uccDetailOneoffCharge"),
                            this.PagePath +
                            "/AccountInformationViewerServiceChargeDetail.ascx");

                        // AcceptChanges marks every added row as Unchanged before the table is
                        // handed to the grid.
                        dt.AcceptChanges();

                        {
                            // FindControl runs after SwapView, so a control loaded by the swapped
                            // view can be found. If the grid is missing, the result gets a
                            // ControlNotFound error and no data is bound.
                            Grid grid = FindControl("grdServiceCharge") as Grid;
                            if (grid != null)
                            {
                                grid.AddData(dt, false);
                                // The grid is set to sort descending on the charge key column,
                                // which is typed string, so keys compare as text: for example "9"
                                // ranks above "10".
                                grid.SortAscending = false;
                                grid.SortColumn = "gcOneoffChargeKey";
                            }
                            else
                            {
                                r += new Result(
                                    this,
                                    (long)AccountInformationViewerApplet.CustomCodes.ControlNotFound,
                                    ResultSeverity.Error,
                                    "Unable to find the grid in RenderOneOffChargesDetail().");
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        // Any exception while building rows or the view is kept as an error Result
                        // built from its message, so the caller gets a failed Result and no
                        // exception.
                        r += new Result(this, 0x4L, ResultSeverity.Error, Converter.CastToString(exp.Message));
                    }
                }
                else
                {
                    r += new Result(
                        (object)this,
                        (long)AccountInformationViewerApplet.CustomCodes.ComponentIsNull,
                        ResultSeverity.Error,
                        "Unable to Create Component for LineItem object in RenderOneOffChargesDetail().");
                }
            }
            else
            {
                r += new Result(
                    (object)this,
                    (long)AccountInformationViewerApplet.CustomCodes.ComponentIsNull,
                    ResultSeverity.Error,
                    "Unable to Create Component for AccountTransaction object in RenderOneOffChargesDetail().");
            }            
            return r;
        }

        /// <summary>
        /// Defines the eight columns of the one-off charge table and does nothing when given null.
        /// Quantity and amount are doubles; the date is kept as text exactly as converted from the
        /// source row.
        /// </summary>
        private void CreateSchemaForOneoffChargeDataTable(DataTable p_DataTable)
        {
            if (p_DataTable != null)
            {
                p_DataTable.Columns.Add(new DataColumn("gcOneoffCharge", typeof(string)));
                p_DataTable.Columns.Add(new DataColumn("gcDescription", typeof(string)));
                p_DataTable.Columns.Add(new DataColumn("gcChargeBy", typeof(string)));
                p_DataTable.Columns.Add(new DataColumn("gcDate", typeof(string)));
                p_DataTable.Columns.Add(new DataColumn("gcQuantity", typeof(double)));
                p_DataTable.Columns.Add(new DataColumn("gcAmount", typeof(double)));                
                p_DataTable.Columns.Add(new DataColumn("gcBill", typeof(string)));
                p_DataTable.Columns.Add(new DataColumn("gcOneoffChargeKey", typeof(string)));
            }
        }

        /// <summary>
        /// Defines the deposit charge columns in the same style as the one-off schema, but without
        /// a quantity column and with a waive column added after the key. A null table is left
        /// alone.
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
                p_DataTable.Columns.Add(new DataColumn("gcWaiveDepositCharge", typeof(string)));
            }
        }

        /// <summary>
        /// Defines the service summary columns and does nothing for a null table. Unlike the charge
        /// tables, gcDate is typed DateTime here, so LoadSummaryServicesTable has to add DateTime
        /// values in that position.
        /// </summary>
        private void DefineSummaryServicesDataTable(DataTable p_DataTable)
        {
            if (p_DataTable != null)
            {
                p_DataTable.Columns.Add(new DataColumn("gcService", typeof(string)));
                p_DataTable.Columns.Add(new DataColumn("gcAction", typeof(string)));
                p_DataTable.Columns.Add(new DataColumn("gcDate", typeof(System.DateTime)));
                p_DataTable.Columns.Add(new DataColumn("gcMeterId", typeof(string)));
                p_DataTable.Columns.Add(new DataColumn("gcServiceKey", typeof(int)));
                p_DataTable.Columns.Add(new DataColumn("gcCompKey", typeof(int)));  //SMeter company
                p_DataTable.Columns.Add(new DataColumn("gcAssetType", typeof(int)));  //Service definition type
            }
        }

        /// <summary>
        /// Adds one row per account service to p_dTable until a display limit is reached, and
        /// reports through exceededMaxServiceDisplay whether the loop stopped early. rslt is never
        /// changed, so the method returns Result.Success on every path; an empty collection adds no
        /// rows and leaves the flag false.
        /// </summary>
        private Result LoadSummaryServicesTable(IAccountServiceCollection p_ServiceCollection, ref DataTable p_dTable, out bool exceededMaxServiceDisplay)
        {
            Result rslt = Result.Success;
            exceededMaxServiceDisplay = false;

            if (p_ServiceCollection.Count > 0)
            {
                // counter goes up before the limit checks, so it is the 1-based position of the
                // current service. With a limit of N, services 1 to N are added and service N+1
                // sets the flag and ends the loop.
                int counter = 0;
                
                foreach (IAccountService iAccServ in p_ServiceCollection)
                {   //used to only display 20 number of services                                 
                    counter++;

                    if (counter > numberOfPendingItems)
                    {
                        exceededMaxServiceDisplay = true;
                        break;
                    }
                    string strService = string.Empty;
                    string strCurStaus = string.Empty;
                    DateTime dtmActionDate = NullDefault.DateTimeDefault;
                    string strMeterID = string.Empty;
                    int iAccSeviceKey = NullDefault.IntDefault;
                    int iMeterCompKey = NullDefault.IntDefault;
                    // The asset type is read once and stored as an int for the gcAssetType column.
                    // The switch below reads it again to choose the meter collection type.
                    int iAssetType = (int)iAccServ.ServiceOptions.AssetType;

                    strService = ((IAccountService)iAccServ).ServiceOptions.ServiceDefinition.Service;
                    iAccSeviceKey = ((IAccountService)iAccServ).AccountServiceKey;
                    

                    // A stop date that is set takes precedence over the start date when choosing
                    // the status. Such a service is shown only while the counter is 10 or less;
                    // for example, an 11th service with a stop date ends the loop, even if the
                    // general limit is higher.
                    if (((IAccountService)iAccServ).StopDateTime != NullDefault.DateTimeDefault)
                    {
                        if (counter > 10)
                        {
                            exceededMaxServiceDisplay = true;
                            break; //exceeded the number of pending date to be display here only display 10 max.
                        }
                        else
                        {
                            DateTime oDateTimeStopDate = ((IAccountService)iAccServ).StopDateTime;
                            // A stop date later than DateTime.Now gives the ToStop status and an
                            // earlier or equal one gives Stopped. Either way the action date is
                            // the stop date.
                            if (oDateTimeStopDate.CompareTo(DateTime.Now) > 0)
                            {
                                strCurStaus = ResXManager.LoadLocalString("ToStop", this);
                                dtmActionDate = ((IAccountService)iAccServ).StopDateTime;
                            }
                            else
                            {
                                strCurStaus = ResXManager.LoadLocalString("Stopped", this);
                                dtmActionDate = ((IAccountService)iAccServ).StopDateTime;
                            }
                        }
                    }
                    else
                    {
                        // With no stop date, the start date decides between ToStart for a future
                        // start and Started otherwise, and the start date becomes the action date.
                        DateTime oDateTimeStartDate = ((IAccountService)iAccServ).StartDateTime;
                        if (oDateTimeStartDate.CompareTo(DateTime.Now) > 0)
                        {
                            strCurStaus = ResXManager.LoadLocalString("ToStart", this);
                            dtmActionDate = ((IAccountService)iAccServ).StartDateTime;
                        }
                        else
                        {
                            strCurStaus = ResXManager.LoadLocalString("Started", this);
                            dtmActionDate = ((IAccountService)iAccServ).StartDateTime;
                        }
                    }

                    // A suspension overrides the status chosen above. It is detected by
                    // SuspendFromDate differing from DateTime.MinValue, but the date shown is
                    // SuspendToDate.
                    if (((IAccountService)iAccServ).SuspendFromDate != DateTime.MinValue)
                    {
                        strCurStaus = ResXManager.LoadLocalString("Suspended", this);
                        dtmActionDate = ((IAccountService)iAccServ).SuspendToDate;
                    }

                    // get Meter information
                    if (((IAccountService)iAccServ).ServiceOptions.AssetType != ServiceDefinitionAssetType.Undefined)
                    {
                        // The cast of LatestServiceMeters picks the matching GetMeterInfo
                        // overload. Asset types without a case here leave the meter ID empty and
                        // the company key at NullDefault.IntDefault.
                        switch (((IAccountService)iAccServ).ServiceOptions.AssetType)
                        {
                            case ServiceDefinitionAssetType.WaterMeter:
                                {
                                    GetMeterInfo((IWaterMeterCollection)iAccServ.LatestServiceMeters, ref strMeterID, ref iMeterCompKey);
                                    break;
                                }
                            case ServiceDefinitionAssetType.SewerMeter:
                                {
                                    GetMeterInfo((ISewerMeterCollection)iAccServ.LatestServiceMeters, ref strMeterID, ref iMeterCompKey);
                                    break;
                                }
                            case ServiceDefinitionAssetType.StormMeter:
                                {
                                    GetMeterInfo((IStormMeterCollection)iAccServ.LatestServiceMeters, ref strMeterID, ref iMeterCompKey);
                                    break;
                                }
                        }
                    }

                    // The order of these values follows DefineSummaryServicesDataTable: service,
                    // status, action date, meter ID, service key, meter company key and asset
                    // type.
                    p_dTable.Rows.Add(new object[]
                    {                        
                        strService,
                        strCurStaus,
                        dtmActionDate,
                        strMeterID,
                        iAccSeviceKey,
                        iMeterCompKey,
                        iAssetType
                    });
                }
            }
            return rslt;
        }
        
        /// <summary>
        /// Fills the meter ID and company key for a water service. More than one meter gives
        /// m_ServiceMeter_Multiple and leaves the company key unchanged. Exactly one meter gives
        /// its ID and AssetKey. A null or empty collection leaves both ref values as the caller set
        /// them.
        /// </summary>
        private void GetMeterInfo(IWaterMeterCollection oMeters, ref string strMeterId, ref int iMeterCompKey)
        {
            if (oMeters != null)
            {
                if (oMeters.Count > 1)
                {
                    strMeterId = m_ServiceMeter_Multiple;
                }
                else
                {
                    foreach (IWaterMeter iWaterMeter in oMeters)
                    {
                        strMeterId = iWaterMeter.ID;
                        iMeterCompKey = iWaterMeter.AssetKey;
                    }
                }
            }
        }

        /// <summary>
        /// Sewer counterpart of the water overload. Null or empty collections change nothing,
        /// several meters give m_ServiceMeter_Multiple with the key unchanged, and a single meter
        /// supplies its ID and AssetKey.
        /// </summary>
        private void GetMeterInfo(ISewerMeterCollection oMeters, ref string strMeterId, ref int iMeterCompKey)
        {
            if (oMeters != null && oMeters.Count > 0)
            {
                if (oMeters.Count > 1)
                {
                    strMeterId = m_ServiceMeter_Multiple;
                }
                else
                {
                    foreach (ISewerMeter iSewerMeter in oMeters)
                    {
                        strMeterId = iSewerMeter.ID;
                        iMeterCompKey = iSewerMeter.AssetKey;
                    }
                }
            }
        }
        /// <summary>
        /// Storm counterpart of the water overload, with the same rules: nothing changes for null
        /// or empty, several meters give m_ServiceMeter_Multiple, and one meter supplies its ID and
        /// AssetKey.
        /// </summary>
        private void GetMeterInfo(IStormMeterCollection oMeters, ref string strMeterId, ref int iMeterCompKey)
        {
            if (oMeters != null && oMeters.Count > 0)
            {
                if (oMeters.Count > 1)
                {
                    strMeterId = m_ServiceMeter_Multiple;
                }
                else
                {
                    foreach (IStormMeter iStormMeter in oMeters)
                    {
                        strMeterId = iStormMeter.ID;
                        iMeterCompKey = iStormMeter.AssetKey;
                    }
                }
            }
        }


        /// <summary>
        /// Handles a click on a delinquency grid icon. It reads the action and the delinquency key
        /// from the clicked control's ID, loads that delinquency and either changes it directly or
        /// opens a child applet. An action name without a case falls through the switch and returns
        /// Success with no change.
        /// </summary>
        public Result OnClickDelinquencyIcon()
        {
            Result r = Result.Success;

            IAccountDelinquency objAccountDelinquency = (IAccountDelinquency)ServerApplication.NewComponent("Welririx.Billing.AccountDelinquency", this.CurrentUser);
           

            // SourceID must contain "bt" followed by the action name, an underscore and the key.
            // For example, "row_btHoldDelinq_42" becomes "btHoldDelinq_42", giving the action
            // btHoldDelinq and the key 42. Without "bt", IndexOf returns -1 and Substring throws;
            // without an underscore, reading the second element throws an
            // IndexOutOfRangeException.
            string sourceID = this.VContext.SourceID;
            int index = sourceID.IndexOf("bt");
            sourceID = sourceID.Substring(index);

            string[] actionIDArray = sourceID.Split('_');
            string action = actionIDArray[0];
            string sDelinqKey = actionIDArray[1];
            int delinqKey = Converter.CastToInt(sDelinqKey);

            // Only a key above 1 is acted on; anything else, including a key that does not
            // convert, gives an error Result and no change.
            if (delinqKey > 1)
            {
                if (objAccountDelinquency != null)
                {
                    objAccountDelinquency.AccountDelinquencyKey = delinqKey;
                    objAccountDelinquency.LoadByKey();
                    switch (action)
                    {

                        // Decrement, hold and increment change the delinquency here and refresh
                        // the viewer only when the change succeeded, so a failed change leaves the
                        // screen as it was.
                        case "btDecDelinq":
                            r += objAccountDelinquency.Decrement();
                            if (r.IsSuccess)
                                r += this.RefreshAccountInformationViewer(null);
                            break;
                        case "btHoldDelinq":
                            // The hold button toggles: a delinquency already on hold has its hold
                            // disabled, and any other delinquency has its hold enabled.
                            if (objAccountDelinquency.IsInHold)
                            {
                                r += objAccountDelinquency.DisableHold();
                            }
                            else
                            {
                                r += objAccountDelinquency.EnableHold();
                            }
                            if (r.IsSuccess)
                                r += this.RefreshAccountInformationViewer(null);
                            break;

                        case "btResolDelinq":                            
                            // Resolve opens a child applet with the delinquency key as its
                            // argument. The viewer is refreshed later through
                            // OnPopupCloseAlwaysRefresh when the popup closes, not here.
                            r += this.CallChildApplet("Welririx.Billing.ResolveDelinquencyApplet", new EventDelegate(this.OnPopupCloseAlwaysRefresh), new object[] { objAccountDelinquency.AccountDelinquencyKey });                          
                            break;

                        case "btIncreDelinq":
                            r += objAccountDelinquency.Increment();                            
                            if (r.IsSuccess)
                                r += this.RefreshAccountInformationViewer(null);
                            break;

                        case "btGrantExt":
                            // Granting an extension uses the same child applet pattern as resolve,
                            // with the same close callback and key argument.
                            r += this.CallChildApplet("Welririx.Billing.GrantDelinquencyExtensionApplet", new EventDelegate(this.OnPopupCloseAlwaysRefresh), new object[] { objAccountDelinquency.AccountDelinquencyKey });
                            break;
                    }
                }
                else
                {
                    r += new Result(
                        (object)this,
                        (long)AccountInformationViewerApplet.CustomCodes.ComponentIsNull,
                        ResultSeverity.Error,
                        "AccountDelinquency is null in OnClickDelinquencyIcon()");
                }

            }
            else
            {
                r += new Result(
                    (object)this,
                    (long)0x4L,
                    ResultSeverity.Error,
                    "AccountDelinquency Key is null in OnClickDelinquencyIcon()");
            }

            return r;
        }


        /// <summary>
        /// Fills p_Grid with the open delinquencies of the account stored in CompList. Each row
        /// carries the delinquent balance, the entry amount, the entry balance, several milestone
        /// dates as short date strings, the extension days, a hold flag of Y or N, and the
        /// comments.
        /// </summary>
        public Result LoadAccountDelinquencyGrid(Grid p_Grid)
        {
            Result r = Result.Success;
            
            DataTable dt = new DataTable();
            CreateAccountDelinquencyDataTable(dt);

            // The account is looked up in CompList rather than loaded here, so it must already be
            // stored under m_COMPID_AccountView. A missing account gives a
            // ComponentIsNullFromCompList error.
            IAccount oAccount = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);

            IAccountDelinquencyCollection col = (IAccountDelinquencyCollection)NewComponent("Welririx.Billing.AccountDelinquencyCollection", this.CurrentUser);
            if (oAccount != null)
            {
                if (col != null)
                {
                    // An account key of 1 or less makes the method skip loading and binding and
                    // return without an error, so the grid is left untouched.
                    if (oAccount.AccountKey > 1)
                    {
                        col.Account=oAccount.AccountKey;

                        r += col.LoadAccountDelinquencyByAccountKey(oAccount.AccountKey);
                        // A no-data result skips the row loop, but the grid is still bound below
                        // with an empty table as long as r reports success.
                        if (r.IsSuccess && !r.IsNoDataFound)
                        {
                            try
                            {
                                foreach (IAccountDelinquency obj in col)
                                {
                                    decimal amount = NullDefault.DecimalDefault;
                                    decimal adjustAllocation = NullDefault.DecimalDefault;

                                    // The entry balance is fetched only if the delinquent balance
                                    // call succeeded, and the row is added only if both succeeded.
                                    // Both values start at NullDefault.DecimalDefault before the
                                    // calls fill them through ref.
                                    r += obj.GetDelinquentBalance(ref amount);
                                    if (r.IsSuccess)
                                    {
                                        r += obj.GetDelinquentEntryBalance(ref adjustAllocation);                                        
                                    }

                                    if (r.IsSuccess)
                                    {
                                        // The values are added by position, so their order must
                                        // match the columns CreateAccountDelinquencyDataTable
                                        // defines. The dates are added as short date strings in
                                        // the current culture.
                                        dt.Rows.Add(new object[] { obj.AccountDelinquencyKey,
                                    obj.BillType.BillType,
                                    obj.Level,                                    
                                    obj.Milestone.Code,
                                    amount,
                                    obj.DelinquencyEntryAmount,                                        
                                    adjustAllocation,
                                    obj.DelinquencyEntryDate.ToShortDateString(),
                                    obj.MilestoneEntryDate.ToShortDateString(),                                    
                                    obj.MilestoneDueDate.ToShortDateString(),
                                    obj.ExtensionDays,
                                    obj.IsInHold?"Y":"N",
                                    obj.NextMilestoneDate.ToShortDateString(),
                                    obj.Comments
                                    });
                                    }
                                }
                            }
                            catch (System.Exception exp)
                            {
                                r += new Result((object)this, 0x4L, ResultSeverity.Error, Converter.CastToString((object)exp.Message) + " in LoadAccountDelinquencyGrid()", exp);
                            }
                        }

                        // The table is bound only if r still reports success after the loop and
                        // the catch, so a failure while reading the delinquencies leaves the grid
                        // without data.
                        if (r.IsSuccess)
                        {
                            r += p_Grid.AddData(dt);
                        }
                    }
            }
            else
            {
                r += new Result(
                    (object)this,
                    (long)AccountInformationViewerApplet.CustomCodes.ComponentIsNull,
                    ResultSeverity.Error,
                    "Unable to Create Component for IAccountDelinquencyCollection object in LoadAccountDelinquencyGrid().");
            }
            }
            else
            { 
            r += new Result(
  (object)this,
  (long)AccountInformationViewerApplet.CustomCodes.ComponentIsNullFromCompList,
  ResultSeverity.Error,
  "ViewAccount not found from CompList in LoadAccountDelinquencyGrid().");
            }
            return r;
        }


        /// <summary>
        /// Fills p_Grid with the account's delinquencies that are in collections, using the same
        /// account lookup, key guard and binding rule as the delinquency grid. Its rows carry the
        /// collections key, the milestone level and the collection comments.
        /// </summary>
        public Result LoadAccountCollectionGrid(Grid p_Grid)
        {
            Result r = Result.Success;

            DataTable dt = new DataTable();
            CreateAccountCollectionDataTable(dt);

            IAccount oAccount = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);

            IAccountDelinquencyCollection col = (IAccountDelinquencyCollection)NewComponent("Welririx.Billing.AccountDelinquencyCollection", this.CurrentUser);
            if (oAccount != null)
            {
                if (col != null)
                {
                    if (oAccount.AccountKey > 1)
                    {
                        col.Account = oAccount.AccountKey;

                        r += col.LoadAccountCollectionByAccountKey(oAccount.AccountKey);
                        if (r.IsSuccess && !r.IsNoDataFound)
                        {
                            try
                            {
                                foreach (IAccountDelinquency obj in col)
                                {
                                    decimal spot_amount = NullDefault.DecimalDefault;
                                    decimal accrued_amount = NullDefault.DecimalDefault;

                                    // The spot amount is the delinquent balance as of now, and the
                                    // accrued amount is the balance as of the delinquency entry
                                    // date. The second call runs only when the first succeeds.
                                    r += obj.GetDelinquentBalance(DateTime.Now, ref spot_amount);
                                    if (r.IsSuccess)
                                    {
                                        r += obj.GetDelinquentBalance(obj.DelinquencyEntryDate, ref accrued_amount);                                        
                                    }

                                    if (r.IsSuccess)
                                    {
                                        // The order of these values must match
                                        // CreateAccountCollectionDataTable. The level comes from
                                        // the milestone, and the comments come from the related
                                        // collections record rather than from the delinquency.
                                        dt.Rows.Add(new object[] { obj.AccountDelinquencyKey,
                                        obj.Collections.CollectionsKey,
                                    obj.Milestone.Level,                                    
                                    obj.Milestone.Code,
                                    spot_amount,
                                    obj.DelinquencyEntryAmount,                                        
                                    accrued_amount,
                                    obj.DelinquencyEntryDate.ToShortDateString(),
                                    obj.MilestoneEntryDate.ToShortDateString(),                                    
                                    obj.MilestoneDueDate.ToShortDateString(),
                                    obj.ExtensionDays,
                                    obj.IsInHold?"Y":"N",
                                    obj.NextMilestoneDate.ToShortDateString(),
                                    obj.Collections.Comments
                                    });
                                    }
                                }
                            }
                            catch (System.Exception exp)
                            {
                                r += new Result((object)this, 0x4L, ResultSeverity.Error, Converter.CastToString((object)exp.Message) + " in LoadAccountDelinquencyGrid()", exp);
                            }
                        }

                        // As in the delinquency grid, the table is bound only when r reports
                        // success, so a failed balance lookup in any row leaves the grid unbound.
                        if (r.IsSuccess)
                        {
                            r += p_Grid.AddData(dt);
                        }
                    }
                }
                else
                {
                    r += new Result(
                        (object)this,
                        (long)AccountInformationViewerApplet.CustomCodes.ComponentIsNull,
                        ResultSeverity.Error,
                        "Unable to Create Component for IAccountDelinquencyCollection object in LoadAccountDelinquencyGrid().");
                }
            }
            else
            {
                r += new Result(
      (object)this,
      (long)AccountInformationViewerApplet.CustomCodes.ComponentIsNullFromCompList,
      ResultSeverity.Error,
      "ViewAccount not found from CompList in LoadAccountDelinquencyGrid().");
            }
            return r;
        }


        /// <summary>
        /// Fills p_Grid from the delinquency history collection already stored in CompList under
        /// m_CompID_CollectionHistoryCollection, so that collection must be placed there before
        /// this runs. No query is made here.
        /// </summary>
        public Result LoadgdCollectionsHistoryGrid(Grid p_Grid)
        {
            Result r = Result.Success;

            DataTable dt = new DataTable();
            CreateCollectionsHistoryDataTable(dt);

            IAccount oAccount = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);
            IDelinquencyHistoryCollection col = (IDelinquencyHistoryCollection)this.CompList.GetByID(m_CompID_CollectionHistoryCollection);
            if (r.IsSuccess)
            {
                try
                {
                    // A history collection missing from CompList makes the foreach throw; the
                    // catch turns that into an error Result, and the grid is left unbound.
                    foreach (IDelinquencyHistory obj in col)
                    {
                        if (r.IsSuccess)
                        {
                            // The order of these values must match
                            // CreateCollectionsHistoryDataTable. An entry whose ResolvedDate
                            // equals NullDefault.DateTimeDefault is unresolved, so a single space
                            // is shown for its resolution code and its resolved date.
                            dt.Rows.Add(new object[] {
                                obj.DelinquencyHistoryKey,
                                obj.Collections.CollectionsKey,
                                obj.DelinquencyEntryAmount,
                                obj.DelinquencyEntryBalance,
                                obj.DelinquencyEntryDate.ToShortDateString(),
                                obj.DelinquentAmount,
                            obj.Level,
                                obj.Milestone.Code,                
                                obj.OnHold,
                                obj.ExtensionDays,
                                obj.MilestoneDueDate.ToShortDateString(),
                                obj.MilestoneEntryDate.ToShortDateString(),
                                obj.MilestoneEntryReason,
                                obj.ResolvedDate==NullDefault.DateTimeDefault?" ":obj.Collections.Resolution.Code,
                                obj.ResolvedBy.Contact.Identity.FullName,
                                obj.ResolvedDate==NullDefault.DateTimeDefault?" ":obj.ResolvedDate.ToShortDateString(),
                                obj.Collections.Comments
                        });
                        }
                    }
                }
                catch (System.Exception exp)
                {
                    r += new Result(this, 0x4L, ResultSeverity.Error, Converter.CastToString(exp.Message) + " in LoadgdCollectionsHistoryGrid()", exp);
                }
            }

            // Binding depends only on r, so an empty history collection still binds an empty
            // table.
            if (r.IsSuccess)
            {
                r += p_Grid.AddData(dt);
            }
            return r;

        }

        /// <summary>
        /// Fills p_Grid with the account's lien delinquencies, using the same account lookup, key
        /// guard, balance pair and binding rule as the collection grid. The lien key and comments
        /// come from whichever lien record is set.
        /// </summary>
        public Result LoadAccountLienGrid(Grid p_Grid)
        {
            Result r = Result.Success;
            
            DataTable dt = new DataTable();
            CreateAccountLienDataTable(dt);

            IAccount oAccount = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);

            IAccountDelinquencyCollection col = (IAccountDelinquencyCollection)NewComponent("Welririx.Billing.AccountDelinquencyCollection", this.CurrentUser);
            if (oAccount != null)
            {
                if (col != null)
                {
                    if (oAccount.AccountKey > 1)
                    {
                        col.Account = oAccount.AccountKey;

                        r += col.LoadAccountLienByAccountKey(oAccount.AccountKey);
                        if (r.IsSuccess && !r.IsNoDataFound)
                        {
                            try
                            {
                                foreach (IAccountDelinquency obj in col)
                                {
                                    decimal spot_amount = NullDefault.DecimalDefault;
                                    decimal accrued_amount = NullDefault.DecimalDefault;

                                    // As in the collection grid, the spot amount is the balance
                                    // now and the accrued amount is the balance at the entry date;
                                    // the second call runs only after the first succeeds.
                                    r += obj.GetDelinquentBalance(DateTime.Now, ref spot_amount);
                                    if (r.IsSuccess)
                                    {
                                        r += obj.GetDelinquentBalance(obj.DelinquencyEntryDate, ref accrued_amount);
                                    }

                                    int lienKey = NullDefault.IntDefault;
                                    string sComments = NullDefault.StringDefault;
                                    // The address lien is used when its key is above 1 and the
                                    // parcel lien is used otherwise. For example, an address lien
                                    // key of 0 with a parcel lien key of 57 shows 57 and the
                                    // parcel lien's comments.
                                    if (obj.AddressLien.LienKey > 1)
                                    {
                                        lienKey = obj.AddressLien.LienKey;
                                        sComments = obj.AddressLien.Comments;
                                    }
                                    else
                                    {
                                        lienKey = obj.ParcelLien.LienKey;
                                        sComments = obj.ParcelLien.Comments;
                                    }

                                    if (r.IsSuccess)
                                    {
                                        // The order of these values must match
                                        // CreateAccountLienDataTable. The lien key takes the
                                        // second position, which holds the collections key in the
                                        // collection grid.
                                        dt.Rows.Add(new object[] { obj.AccountDelinquencyKey,
                                        lienKey,                                        
                                    obj.Milestone.Level,                                    
                                    obj.Milestone.Code,
                                    spot_amount,
                                    obj.DelinquencyEntryAmount,                                        
                                    accrued_amount,
                                    obj.DelinquencyEntryDate.ToShortDateString(),
                                    obj.MilestoneEntryDate.ToShortDateString(),                                    
                                    obj.MilestoneDueDate.ToShortDateString(),
                                    obj.ExtensionDays,
                                    obj.IsInHold?"Y":"N",
                                    obj.NextMilestoneDate.ToShortDateString(),
                                    sComments
                                    });
                                    }
                                }
                            }
                            catch (System.Exception exp)
                            {
                                r += new Result((object)this, 0x4L, ResultSeverity.Error, Converter.CastToString((object)exp.Message) + " in LoadAccountDelinquencyGrid()", exp);
                            }
                        }

                        // The table is bound only if every balance lookup and row add left r
                        // successful.
                        if (r.IsSuccess)
                        {
                            r += p_Grid.AddData(dt);
                        }
                    }
            }
            else
            {
                r += new Result(
                    (object)this,
                    (long)AccountInformationViewerApplet.CustomCodes.ComponentIsNull,
                    ResultSeverity.Error,
                    "Unable to Create Component for IAccountDelinquencyCollection object in LoadAccountDelinquencyGrid().");
            }
            }
            else
            { 
            r += new Result(
  (object)this,
  (long)AccountInformationViewerApplet.CustomCodes.ComponentIsNullFromCompList,
  ResultSeverity.Error,
  "ViewAccount not found from CompList in LoadAccountDelinquencyGrid().");
            }
            return r;
        }
    }
}
