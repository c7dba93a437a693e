/*
 * Shows, in a popup window, the meters currently attached to one account service, one grid row per
 * meter with its position sign and service dates, and lets the user open the matching meter viewer
 * from a row. SetDefaultValues registers an account service component under the id held in
 * m_Service. InitView loads it by key and opens the window, and InitialLoad then calls LoadMeters,
 * which reads that same component to fill the grid. Clicking a meter ID goes through the zoom rule
 * set in LoadMeters to one of three OnClick handlers. The water handler widens the date range
 * through ModifyServiceStartStopForMeter before it calls the water meter viewer.
 */
namespace Welririx.Billing
{
    #region Using Directives

    using System;
    using System.Data;
    using System.Linq;
    using System.Web.UI.WebControls;

    using Welririx.Core;

    using Welririx.Billing;
    using Welririx.Core.Business;
    using Welririx.Core.Data;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;



    using Welririx.AssetManagement;
    using Welririx.AssetManagement.Sewer;
    using Welririx.AssetManagement.Storm;
    using Welririx.AssetManagement.Water;

    #endregion Using Directives

    /// <summary>
    /// Class Name:     MultipleMeterPopupApplet
    /// Description:    A child applet that lists the meters of an account service in a popup window.
    /// </summary>   
    public class MultipleMeterPopupApplet : ChildVisualApplet
    {
        #region Constants

        #region Product family & Service.

        /// <summary>
        /// Product family passed to each IDOperativeByCommonID that LoadMeters builds to look up a
        /// meter's account service position.
        /// </summary>
        private const string m_sProductFamily = "Billing";
        /// <summary>
        /// Moniker used by SetDefaultValues to create the account service component.
        /// </summary>
        private const string m_ServiceMoniker = "Welririx.Billing.AccountService";
        /// <summary>
        /// Component-list id under which the account service is stored; InitView, LoadMeters and
        /// OnClickWaterMeterID all fetch it by this id, so SetDefaultValues must have added it
        /// first.
        /// </summary>
        private const string m_Service = "AccountService";
        /// <summary>
        /// Moniker used in LoadMeters to create the one position component that is reloaded for
        /// each meter.
        /// </summary>
        private const string m_ServicePositionMoniker = "Welririx.Billing.AccountServicePosition";
        private const string m_ServicePosition = "AccountServicePosition";

        #endregion

        #endregion Constants

        #region Result codes

        /// <summary>
        /// A wrapper for all possible codes that could be returned by the server operations
        /// </summary>
        public struct ResultCodesApplet
        {
            /// <summary>
            /// Result code values; InitialLoad reports a failed base load with FAILEDOperation.
            /// </summary>
            public const long NULLComponentInCompList = 0;
            public const long FAILEDOperation = 1;
            public const long NULLDataTable = 1;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Return the url for this page so it can be used by OpenWindow and CallApplet
        /// </summary>
        protected override string PageUrl
        {
            // Page shown in the popup, resolved below PagePath; InitView passes it to OpenWindow.
            get { return PagePath + @"/MultipleMeterPopup.aspx"; }
        }

        #endregion

        /// <summary>
        /// Default Constructor
        /// </summary>
        public MultipleMeterPopupApplet()
        {
        }
        /// <summary>
        /// Cleans up the state settings for this page.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();           
        }
        /// <summary>
        /// Load window and data with request to view.
        /// </summary>
        /// <param name="iServKey">Key of the account service to view.</param>
        /// <returns>Result indicating if data has been loaded successfully or not.</returns>
        public Result InitView(int iServKey)
        {
            Result result = Result.Success;
             // Fetches the component added by SetDefaultValues; the key is set and the record
             // loaded before the window opens, so LoadMeters, run from InitialLoad, sees the
             // loaded service.
             IAccountService acctService = CompList.GetByID(m_Service) as IAccountService; // 6.9

             acctService.AccountServiceKey = iServKey;
             (acctService as IComponent).LoadByKey();

             if (result.IsSuccess && acctService != null )
             {
                 // The OpenWindow result is added to the returned result, so a failure to open
                 // reaches the caller.
                 result += OpenWindow(this.PageUrl, 500, 436);
             }
             return result;
        }

        /// <summary>
        /// Builds a five-column table of the service's latest meters and binds it to
        /// grdMeterLookup, picking the grid title and click handler by the service's asset type.
        /// For each meter it loads the account service position matching the service key, the
        /// meter's address and its position, and takes the sign and the start and stop dates from
        /// it. Asset types other than water, sewer and storm match no case, so the grid gets no
        /// data and the result stays successful.
        /// </summary>
        public Result LoadMeters()
        {
            Result result = Result.Success;
            IAccountService acctService = CompList.GetByID(m_Service) as IAccountService; // 6.9

            DataTable dt = new DataTable();
            if (dt != null)
            {
                // Column order must match the object arrays passed to dt.Rows.Add below: component
                // key, meter ID, sign, start date, stop date. gcCompKeys is also the zoom column,
                // and OnClickWaterMeterID selects rows and reads dates by these column names.
                dt.Columns.Add(new DataColumn("gcCompKeys", typeof(int)));
                dt.Columns.Add(new DataColumn("gcMeterIDs", typeof(string)));
                dt.Columns.Add(new DataColumn("gcRelationship", typeof(string)));
                dt.Columns.Add(new DataColumn("gcSerStartDate", typeof(DateTime)));
                dt.Columns.Add(new DataColumn("gcSerStopDate", typeof(DateTime)));
            }

            else
            {
                result += new Result(this, 1, ResultSeverity.Severe, "Meter data table is null in LoadMeters");
            }

            if(result.IsSuccess)
	        {
                Welririx.UI.Web.Controls.Grid grdMeterLookup = ((Welririx.UI.Web.Controls.Grid)(FindControl(GetDecoratedName("grdMeterLookup"))));
		        GridColumn idColumn = ((GridColumn)(FindControl(GetDecoratedName("gcMeterIDs"))));
                // One position component is created and reloaded for every meter, so each row's
                // dates are read right after that meter's Load and before the next one.
                IAccountServicePosition accountServicePosition = ServerApplication.NewComponent(m_ServicePositionMoniker, CurrentUser) as IAccountServicePosition;

                // The asset type decides which meter collection type LatestServiceMeters is cast
                // to, and the cast in each case relies on the collection matching that type.
                switch ((int)acctService.ServiceOptions.AssetType)
                {
                    case (int)ServiceDefinitionAssetType.Water:                            
                        IWaterMeterCollection waters = (IWaterMeterCollection)acctService.LatestServiceMeters;
                        foreach (IWaterMeter wWater in waters)
                        {
                            // Filter on service key, meter address key and meter position, which
                            // together pick this meter's position on this service.
                            DBOperativeCollection opertives = new DBOperativeCollection()
                                {
                                    new IDOperativeByCommonID(m_sProductFamily, "AccountServicePosition.AccountService", ComparisonOperator.Equals, acctService.AccountServiceKey),
                                    new IDOperativeByCommonID(m_sProductFamily, "AccountServicePosition.Address", ComparisonOperator.Equals, wWater.Address.AddressKey),
                                    new IDOperativeByCommonID(m_sProductFamily, "AccountServicePosition.Position", ComparisonOperator.Equals, wWater.Position),
                                };

                            accountServicePosition.Load(opertives);

                            // The sign is written back onto the meter and copied into the row: a
                            // subtractive position shows '-', any other shows '+'. For example, a
                            // service with two meters where only the second is subtractive gives
                            // rows marked '+' and '-'.
                            if (accountServicePosition.IsSubtractive)
                            {
                                wWater.isSubtractive = "-";
                            }
                            else
                                wWater.isSubtractive = "+";

                            dt.Rows.Add(new object[] { wWater.AssetKey, wWater.ID, wWater.isSubtractive, accountServicePosition.StartDateTime, accountServicePosition.StopDateTime});
                        }

                        grdMeterLookup.Title = ServerApplication.Strings.LoadLocalString("ServiceWaterMeters", this);
                        // Clicking a meter ID calls OnClickWaterMeterID with that row's gcCompKeys
                        // value as its first argument.
                        idColumn.ZoomRule = "OnClickWaterMeterID";
                        idColumn.ZoomColumn = "gcCompKeys";
                        // AddData is called once, after all rows have been added.
                        result += grdMeterLookup.AddData(dt);
                        break;
                    case (int)ServiceDefinitionAssetType.Sewer:
                        ISewerMeterCollection sewers = (ISewerMeterCollection)acctService.LatestServiceMeters;
                        foreach (ISewerMeter sSewer in sewers)
                        {
                            // Same filter as the water case, except the service key is matched on
                            // the AccountServicePosition.Service field.
                            DBOperativeCollection opertives1 = new DBOperativeCollection()
                                {
                                    new IDOperativeByCommonID(m_sProductFamily, "AccountServicePosition.Service", ComparisonOperator.Equals, acctService.AccountServiceKey),
                                    new IDOperativeByCommonID(m_sProductFamily, "AccountServicePosition.Address", ComparisonOperator.Equals, sSewer.Address.AddressKey),
                                    new IDOperativeByCommonID(m_sProductFamily, "AccountServicePosition.Position", ComparisonOperator.Equals, sSewer.Position),
                                };
                            accountServicePosition.Load(opertives1);
                            if (accountServicePosition.IsSubtractive)
                            {
                                sSewer.isSubtractive = "-";
                            }
                            else
                                sSewer.isSubtractive = "+";
                            dt.Rows.Add(new object[] { sSewer.AssetKey, sSewer.ID, sSewer.isSubtractive, accountServicePosition.StartDateTime, accountServicePosition.StopDateTime});
                        }

                        grdMeterLookup.Title = ServerApplication.Strings.LoadLocalString("ServiceSewerMeters", this);
                        // Routes clicks to OnClickSewerMeterID, which opens the sewer viewer with
                        // the row's key only, without dates.
                        idColumn.ZoomRule = "OnClickSewerMeterID";
                        idColumn.ZoomColumn = "gcCompKeys";
                        result += grdMeterLookup.AddData(dt);
                        break;
                    case (int)ServiceDefinitionAssetType.Storm:
                        IStormMeterCollection storms = (IStormMeterCollection)acctService.LatestServiceMeters;
                        foreach (IStormMeter wStorm in storms)
                        {
                            DBOperativeCollection opertives2 = new DBOperativeCollection() 
                                {
                                    new IDOperativeByCommonID(m_sProductFamily, "AccountServicePosition.Service", ComparisonOperator.Equals, acctService.AccountServiceKey),
                                    new IDOperativeByCommonID(m_sProductFamily, "AccountServicePosition.Address", ComparisonOperator.Equals, wStorm.Address.AddressKey),
                                    new IDOperativeByCommonID(m_sProductFamily, "AccountServicePosition.Position", ComparisonOperator.Equals, wStorm.Position),
                                };
                            accountServicePosition.Load(opertives2);

                            if (accountServicePosition.IsSubtractive)
                            {
                                wStorm.isSubtractive = "-";
                            }
                            else
                                wStorm.isSubtractive = "+";
                            dt.Rows.Add(new object[] { wStorm.AssetKey, wStorm.ID, wStorm.isSubtractive, accountServicePosition.StartDateTime, accountServicePosition.StopDateTime});
                        }

                        grdMeterLookup.Title = ServerApplication.Strings.LoadLocalString("ServiceStormMeters", this);
                        // Routes clicks to OnClickStormMeterID, which, like the sewer handler,
                        // passes only the key.
                        idColumn.ZoomRule = "OnClickStormMeterID";
                        idColumn.ZoomColumn = "gcCompKeys";
                        result += grdMeterLookup.AddData(dt);
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// This event method is triggered when gcMeterID is clicked.
        /// </summary>
        /// <param name="args">argument which holds the values for compkey</param>
        /// <returns>Result</returns>
        public Result OnClickWaterMeterID(params object[] args)
        {
            Result result = Result.Success;

            // Only the first argument is read; with no arguments the method returns success and
            // does nothing.
            if( args != null && args.Length > 0 )
            {
                // Get the grid machinery going
                object gridData = GetControlValueContaining("grdMeterLookup");
                
                if( gridData != null )
                {
                    // The grid state holds the table that LoadMeters bound, so the clicked row can
                    // be found again by its key.
                    GridState gridState = (GridState)gridData;

                    // Argument representing the primary key for the compKey is passed to this method
                    int iCompKey = Converter.CastToInt(args[0]);

                    // The filter must match exactly one row; with zero or several rows for the key
                    // nothing is opened and the result stays successful.
                    DataRow[] rows = gridState.Data.Table.Select("gcCompKeys=" + iCompKey);
                    if (rows.Length == 1)
                    {
                        // Start and stop dates of the meter's position, used as the starting range
                        // that ModifyServiceStartStopForMeter then widens.
                        DateTime dtServiceXferStart = (DateTime)rows[0]["gcSerStartDate"];
                        DateTime dtServiceXferStop = (DateTime)rows[0]["gcSerStopDate"];

                        IAccountService accountService = CompList.GetByID(m_Service) as IAccountService;
                        // Zero means no address yet, so ModifyServiceStartStopForMeter fills
                        // address key and position from the first matching water service.
                        int addressKey = 0;
                        int position = 0;

                        ModifyServiceStartStopForMeter(accountService.Account, iCompKey, ref addressKey, ref position, ref dtServiceXferStart, ref dtServiceXferStop);


                        // Positional arguments for the water meter viewer: meter key, widened
                        // start and stop, a false flag, address key, position and account key.
                        result += CallChildApplet("Welririx.AssetManagement.Water.WaterMeterSummaryInfoViewerApplet", null, iCompKey, dtServiceXferStart, dtServiceXferStop, false, addressKey, position, accountService.Account.AccountKey);
                    }
                }
                else
                    result += new Result(this, 1, ResultSeverity.Severe, LoadLocalString("OnClickWaterMeterID"));
            }

            return result;
        }

        /// <summary>
        /// Widens a meter's date range across every water service on the account that lists the
        /// meter and has at least one position. Each such service can move startDate earlier to its
        /// own start, and stopDate later to its stop plus one day, or to tomorrow when it has no
        /// stop. Then each position's move-in read can move startDate earlier and its move-out read
        /// can move stopDate later. Example: a start of day 10 from the grid, a service starting on
        /// day 12 and a move-in read on day 8 give day 8.
        /// </summary>
        public static void ModifyServiceStartStopForMeter(IAccount account, int compKey, ref int addressKey, ref int position, ref DateTime startDate, ref DateTime stopDate)
        {
            foreach (IAccountService accountService in account.AccountServices)
            {
                if (accountService.ServiceOptions.AssetType == ServiceDefinitionAssetType.Water)
                {
                    // finding meter with compkey
                    // if the corresponding account service has account service positions
                    // look through all the positions to find lowest account serv position start, highest account serv postions stop (if stop is 0 then make it tomorrow
                    // then look for reads associated to the positions

                    IWaterMeter meter = null;
                    // All meters attached to the service, not only the latest, are searched for
                    // the key; a null collection leaves meter null and the service is skipped.
                    IComponentCollection accountServices = accountService.AllServiceMeters;
                    if(accountServices != null)
                        meter = accountServices.Cast<IWaterMeter>().FirstOrDefault(w => w.AssetKey == compKey);

                    if (meter != null && accountService.AccountServicePositions.Count > 0)
                    {
                        // Address and position come from the first service where the meter is
                        // found; later matches only replace them while addressKey is still zero.
                        if (addressKey == 0)
                        {
                            addressKey = meter.Address.AddressKey;
                            position = meter.Position;
                        }

                        // An unset start (the null default date) is replaced outright; otherwise
                        // only an earlier service start wins.
                        if (startDate == NullDefault.DateTimeDefault || accountService.StartDateTime < startDate)
                        {
                            startDate = accountService.StartDateTime;
                        }

                        // An open-ended service sets stopDate to one day after now, replacing
                        // whatever it held. A closed service only moves stopDate when its stop is
                        // later, and then adds a day: for example, stopDate on day 20 and a
                        // service stop on day 25 give day 26.
                        if (accountService.StopDateTime == NullDefault.DateTimeDefault)
                        {
                            stopDate = DateTime.Now.AddDays(1.0);
                        }
                        else if(accountService.StopDateTime > stopDate)
                        {
                            stopDate = accountService.StopDateTime.AddDays(1.0);
                        }

                        // now search account position
                        foreach (IAccountServicePosition position1 in accountService.AccountServicePositions)
                        {
                            // One reading component is created per position and reused for both
                            // the move-in and the move-out read.
                            IMeterReading meterRead = ServerApplication.NewComponent<IMeterReading>();

                            // Reading keys of 1 or less are skipped; a failed load goes through
                            // Assert with the given message.
                            if (position1.MoveInReading > 1)
                            {
                                meterRead.ReadingKey = position1.MoveInReading;
                                meterRead.Load().Assert("Unable to  load move in reading");

                                if (meterRead.ReadingDateTime < startDate)
                                {
                                    startDate = meterRead.ReadingDateTime;
                                }

                            }

                            if (position1.MoveOutReading > 1)
                            {

                                meterRead.ReadingKey = position1.MoveOutReading;
                                meterRead.Load().Assert("Unable to load move out reading");

                                if (meterRead.ReadingDateTime > stopDate)
                                {
                                    stopDate = meterRead.ReadingDateTime;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the sewer meter viewer for the clicked row's key; unlike the water handler it
        /// passes no dates or address.
        /// </summary>
        public Result OnClickSewerMeterID(params object[] args)
        {
            Result result = Result.Success;

            if (args != null && args.Length > 0)
            {
                // Argument representing the primary key for the compKey is passed to this method
                int iCompKey = Converter.CastToInt(args[0]);

                result += CallChildApplet("Welririx.AssetManagement.Sewer.SewerMeterInfoViewerApplet", null, iCompKey);
            }

            return result;
        }

        /// <summary>
        /// Same as the sewer handler, for storm meters.
        /// </summary>
        public Result OnClickStormMeterID(params object[] args)
        {
            Result result = Result.Success;

            if (args != null && args.Length > 0)
            {
                // Argument representing the primary key for the compKey is passed to this method
                int iCompKey = Converter.CastToInt(args[0]);

                result += CallChildApplet("Welririx.AssetManagement.Storm.StormMeterInfoViewerApplet", null, iCompKey);
            }

            return result;
        }

        /// <summary>
        /// Adds the account service component
        /// </summary>
        /// <returns>Data validation result</returns>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            result += base.SetDefaultValues();
            if (result.IsSuccess)
            {
                // Registers the account service under m_Service so InitView can set its key and
                // LoadMeters can read it; skipped if the base defaults fail.
                CompList.Add(NewComponent(m_ServiceMoniker, CurrentUser), m_Service); // 6.9
            }
            return result;
        }
        /// <summary>
        /// Sets the tab title and loads the meters.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            result += base.InitialLoad();

            if (result.IsSuccess)
                result += SetViewTabTitle("Service Meter Popup");
            else
                result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Severe,"Initial Load failed.");

            // LoadMeters runs whether or not the base load succeeded, so its result is added to
            // any failure reported above.
            result += LoadMeters();

            return result;
        }
    }
}
