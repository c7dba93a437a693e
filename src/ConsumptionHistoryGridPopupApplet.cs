/*
 * Shows a popup grid of an account's metered consumption, with one row per graphable service per
 * month, and opens a per-period detail popup when a row is clicked. InitView loads the Account
 * component that SetDefaultValues registers and then opens the modal page. InitialLoad builds two
 * DataTables: a raw table with one row per meter reading, and a display table with monthly totals
 * summed from it. Both tables are saved as state values so that OnClickServiceReadings can, on a
 * later request, find the clicked display row and select its matching readings. Months are keyed
 * by a numeric code of month plus twelve times year, and ConvertMonthCode turns that code back
 * into a month name.
 */
using System;
using System.Data;
using Welririx.AssetManagement.Water;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Prefs;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	public class ConsumptionHistoryGridPopupApplet: VisualApplet
	{
        /// <summary>
        /// Product family passed to the user preference lookup that picks how many months of
        /// history are built.
        /// </summary>
        private const string m_sProductFamily = "Billing";

        /// <summary>
        /// Moniker for the account service collection components created in
        /// PopulateConsumptionGrids and FillDisplayData.
        /// </summary>
        private const string m_ServiceCollectionMoniker = "Welririx.Billing.AccountServiceCollection";

        /// <summary>
        /// Moniker SetDefaultValues uses to create the account component; m_Account is the CompList
        /// ID it is stored under and read back by in InitView, InitialLoad and
        /// OnClickServiceReadings.
        /// </summary>
        private const string m_AccountMoniker = "Welririx.Billing.Account";
        private const string m_Account = "Account";

		/// <summary>
		/// Moniker used both for each service's reading collection in FillConsumptionData and for
		/// the collection of readings handed to the per-period popup.
		/// </summary>
		private const string m_METERREADINGCOLLECTIONMoniker = "Welririx.AssetManagement.Water.MeterReadingCollection";

		private const string m_METERREADINGMoniker = "Welririx.AssetManagement.Water.MeterReading";

        /// <summary>
        /// State value names for the display and consumption DataTables: PopulateConsumptionGrids
        /// writes them, OnClickServiceReadings reads them, and CleanUpStateSettings clears them.
        /// </summary>
        private const string m_SVDisplayDataTable = "DisplayDataTable";
        private const string m_SVConsumptionDataTable = "ConsumptionDataTable";

        protected override string PageUrl
        {
            get
            {
                return this.PagePath + "/ConsumptionHistoryGridPopup.aspx";
            }
        }
        #region Result Codes/Structs

        /// <summary>
        /// Result codes this applet attaches to the error Results it builds; FAILEDOperation is the
        /// one used in this class.
        /// </summary>
        public struct ResultCodesApplet
        {
            /// <summary>
            /// CompList contains a null component.
            /// </summary>
            public const long NULLComponentInCompList = 0;

            /// <summary>
            /// An operation has failed to complete successfuly (generic error when lack of success is all that matters.
            /// </summary>
            public const long FAILEDOperation = 1;
        }


        #endregion

        #region Constructor

        public ConsumptionHistoryGridPopupApplet() { }
        #endregion

        #region Methods

        /// <summary>
        /// Clears the two saved DataTables after the base cleanup, so the grid tables do not
        /// outlast the applet's other state.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(m_SVDisplayDataTable);
            ClearStateValue(m_SVConsumptionDataTable);
        }

        /// <summary>
        /// Loads the account by key into the component registered under m_Account. On success it
        /// opens the popup page at 485 by 670 with a localized title; a failed load adds a
        /// FAILEDOperation error instead of opening the window.
        /// </summary>
        public Result InitView(int iAcctKey)
        {
            Result oResult = Result.Success;

            IAccount oAccount = CompList.GetByID(m_Account) as IAccount;
            oAccount.AccountKey = iAcctKey ;

            oResult += oAccount.LoadByKey();
            if (oResult.IsSuccess && oAccount != null)
            {
                oResult += this.OpenModalWindow(PageUrl, 485, 670, ServerApplication.Strings.LoadLocalString("ViewConsumptionHistory", this));
            }
            else
            {
                oResult += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Object failed to load in InitView.");
            }

            return oResult;
        }

        /// <summary>
        /// Registers a new account component under m_Account, but only when the base defaults
        /// succeed; the other methods fetch it by that ID.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result oResult = Result.Success;

            oResult += base.SetDefaultValues();

            if (oResult.IsSuccess)
            {
                CompList.Add(NewComponent(m_AccountMoniker, CurrentUser), m_Account);
            }

            return oResult;
        }

        /// <summary>
        /// Builds and renders the grids before the base initial load runs, and skips them when the
        /// account component is missing. The base load runs either way, and its Result is added to
        /// the grid result.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result oResult = Result.Success;

            IAccount oAccount = CompList.GetByID(m_Account) as IAccount;

            if (oResult.IsSuccess && oAccount != null)
            {
                oResult += PopulateConsumptionGrids(oAccount);
            }

            oResult += base.InitialLoad();

            return oResult;
        }

        /// <summary>
        /// Handles a click on a display row, where oDisplayID is that row's gcDisplayID. The month
        /// code and service key of the found row select the matching rows of the saved consumption
        /// table. Each matched reading is reloaded by key, has its usage set to the consumption
        /// stored in the table, and is added to a new collection. That collection is passed with
        /// the month name and service key to the per-period popup.
        /// </summary>
        public Result OnClickServiceReadings(object oDisplayID)
        {
            Result oResult = Result.Success;

            CompList.GetByID(m_Account);
            // Stays at NullDefault.IntDefault when no ID is given, so the comparison below skips
            // all work for a null argument.
            int iDisplayKey = NullDefault.IntDefault;
            if (oDisplayID != null)
            {
                iDisplayKey = Converter.CastToInt(oDisplayID);
            }

            if (iDisplayKey > NullDefault.IntDefault)
            {
                DataTable dtConsumption = (DataTable)GetStateValue(m_SVConsumptionDataTable);
                DataTable dtDisplay = (DataTable)GetStateValue(m_SVDisplayDataTable);
                // Find works because CreateDisplayDataTable makes gcDisplayID the table's primary
                // key.
                DataRow drDisplay = dtDisplay.Rows.Find(iDisplayKey);

                double dMonth = Converter.CastToDouble(drDisplay["gcMonthCode"]);
                int iServiceKey = Converter.CastToInt(drDisplay["gcServiceKey"]);
                string sMonth = Converter.CastToString(drDisplay["gcMonth"]);

                // The filter is built from the row's values; for example, month code 123 and
                // service key 7 give "gcMonthCode = 123 AND gcServiceKey = 7".
                DataRow[] drReading = dtConsumption.Select("gcMonthCode = " + dMonth + " AND gcServiceKey = " + iServiceKey);
                IMeterReadingCollection oReadings = ServerApplication.NewComponent(m_METERREADINGCOLLECTIONMoniker, CurrentUser) as IMeterReadingCollection;

                foreach (DataRow dr in drReading)
                {
                    IMeterReading oNew = ServerApplication.NewComponent(m_METERREADINGMoniker, CurrentUser) as IMeterReading;
                    oNew.ReadingKey = Converter.CastToInt(dr["gcReadingKey"]);
                    oResult += oNew.LoadByKey();
                    oNew.BillableUsageInCubicFeet = Converter.CastToDouble(dr["gcConsumption"]);
                    // The check is made on the accumulated oResult from every load in this loop so
                    // far, not only on this reading's load.
                    if (oResult.IsSuccess && !oResult.IsNoDataFound)
                    {
                        oReadings.Add(oNew);
                    }
                }

                oResult += this.CallChildApplet("Welririx.Billing.ConsumptionPerPeriodPopupApplet", null, new object[] { sMonth, iServiceKey, oReadings });
            }

            return oResult;
        }

        /// <summary>
        /// Binds the display table to the grid control found by the decorated name of grdDisplayCH.
        /// </summary>
        private Result RenderDisplayGrid(DataTable p_dtDisplayData)
        {
            Result oResult = Result.Success;
            Grid gridDisplayData = (Grid)FindControl(this.GetDecoratedName("grdDisplayCH"));
            oResult += gridDisplayData.AddData(p_dtDisplayData, false);

            return oResult;
        }

        /// <summary>
        /// Builds both tables, fills them for the account's graphable services, and on success
        /// stores them as state values and renders the display grid. The history length comes from
        /// the user's MAP/ConsGraph preference under the Billing family: Month gives 13, Quarter 15
        /// and Trimester 16, and a missing preference is treated as Month. Any other string leaves
        /// iFrequency at NullDefault.IntDefault.
        /// </summary>
        private Result PopulateConsumptionGrids(IAccount oAccount)
        {
            Result oResult = Result.Success;
            DataTable ConsDataTable ;
            DataTable DispDataTable;
            IAccountServiceCollection oServices = ServerApplication.NewComponent(m_ServiceCollectionMoniker, CurrentUser) as IAccountServiceCollection;

            oResult += CreateConsumptionDataTable(out ConsDataTable);
            oResult += CreateDisplayDataTable(out DispDataTable);

            // The collection created above is replaced by the account's own services, which drive
            // both fills.
            oServices = oAccount.AccountServices;

            int iFrequency = NullDefault.IntDefault;

            string sFrequency = (string)CurrentUser.Preferences.Get(m_sProductFamily, "MAP", "ConsGraph");
            if (sFrequency == null)
            {
                sFrequency = "Month";
            }

            if (sFrequency.Equals("Month"))
            {
                iFrequency = 13;
            }
            else if (sFrequency.Equals("Quarter"))
            {
                iFrequency = 15;
            }
            else if (sFrequency.Equals("Trimester"))
            {
                iFrequency = 16;
            }

            // Only the results of creating the two tables have been added at this point, so the
            // else branch reports a table creation failure.
            if (oResult.IsSuccess)
            {
                foreach (IAccountService oService in
                    oServices)
                {
                    if (oService.ServiceOptions.IsGraphable)
                    {
                        oResult += FillConsumptionData(iFrequency, ref ConsDataTable, oService);
                    }
                }

                // The display table is filled only after every graphable service's readings are in
                // the consumption table, because the display totals are summed from it.
                if (oResult.IsSuccess)
                {
                    oResult += FillDisplayData(iFrequency, ConsDataTable, ref DispDataTable, oServices);
                }

                if (oResult.IsSuccess)
                {
                    // Saved before rendering so that a row click on a later request can look the
                    // rows up again.
                    this.SaveStateValue(m_SVConsumptionDataTable, ConsDataTable);
                    this.SaveStateValue(m_SVDisplayDataTable, DispDataTable);
                    oResult += RenderDisplayGrid(DispDataTable);
                }
            }
            else
            {
                oResult += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                    "Creating Datatable failed in method PopulateConsumptionGrids()");
            }

            return oResult;
        }

        /// <summary>
        /// Creates the empty display table, which holds one row per service per month keyed by
        /// gcDisplayID. The key is read-only and auto-increments from 1000 in steps of 1, so the
        /// first row added gets 1000 and the next gets 1001. That key is the value
        /// OnClickServiceReadings receives.
        /// </summary>
        private Result CreateDisplayDataTable(out DataTable p_dtDisplayData)
        {
            Result oResult = Result.Success;

            p_dtDisplayData = new DataTable("p_dtDisplayData");
            DataColumn[] dcPrimaryKeys = new DataColumn[1];
            DataColumn dcAutoID = new DataColumn("gcDisplayID", typeof(int));
            dcAutoID.ReadOnly = true;
            dcAutoID.AutoIncrement = true;
            dcAutoID.AutoIncrementSeed = 1000;
            dcAutoID.AutoIncrementStep = 1;
            dcAutoID.Unique = true;
            dcPrimaryKeys[0] = dcAutoID;

            try
            {
                p_dtDisplayData.Columns.Add(dcAutoID);
                p_dtDisplayData.Columns.Add(new DataColumn("gcMonthCode", typeof(Double)));
                p_dtDisplayData.Columns.Add(new DataColumn("gcServiceKey", typeof(int)));
                p_dtDisplayData.Columns.Add(new DataColumn("gcMonth", typeof(string)));
                p_dtDisplayData.Columns.Add(new DataColumn("gcService", typeof(string)));
                p_dtDisplayData.Columns.Add(new DataColumn("gcTotalConsumption", typeof(double)));
                // PrimaryKey must be set for Rows.Find in OnClickServiceReadings to work.
                p_dtDisplayData.PrimaryKey = dcPrimaryKeys;
                p_dtDisplayData.AcceptChanges();
            }
            catch
            {
                oResult += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to create ResponsiblePartyLogs DataTable in CreateResponsiblePartyLogs().");
            }
            return oResult;
        }

        /// <summary>
        /// Creates the empty table that holds one row per meter reading, with its month code,
        /// service key, reading key and billable usage. It has no key, because its rows are only
        /// read through Select.
        /// </summary>
        private Result CreateConsumptionDataTable(out DataTable p_dtConsumption)
        {
            Result oResult = Result.Success;
            p_dtConsumption = new DataTable("dtConsumption");
            try
            {
                p_dtConsumption.Columns.Add(new DataColumn("gcMonthCode", typeof(Double)));
                p_dtConsumption.Columns.Add(new DataColumn("gcServiceKey", typeof(int)));
                p_dtConsumption.Columns.Add(new DataColumn("gcReadingKey", typeof(int)));
                p_dtConsumption.Columns.Add(new DataColumn("gcConsumption", typeof(double)));

                p_dtConsumption.AcceptChanges();
            }
            catch
            {
                oResult += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to create ResponsiblePartyLogs DataTable in CreateResponsiblePartyLogs().");
            }
            return oResult;
        }


        /// <summary>
        /// Loads the service's cycle readings starting frequency months before now and appends one
        /// row per reading to the consumption table; with a frequency of 13, the start date is 13
        /// months back. Nothing is added when the load fails or returns no readings.
        /// </summary>
        private Result FillConsumptionData(int frequency, ref DataTable p_dtConsumption, IAccountService p_oService)
        {
            Result oResult = Result.Success;

            DateTime dtTodaysDate = System.DateTime.Now;
            DateTime dtFromDate = dtTodaysDate.AddMonths((frequency * -1));
            IMeterReadingCollection oMeterReadingCollection = ServerApplication.NewComponent(m_METERREADINGCOLLECTIONMoniker, CurrentUser) as IMeterReadingCollection; 

            // capture current consumption info.
            oResult += p_oService.GetCycleReadings(dtFromDate, ref oMeterReadingCollection);

            if (oResult.IsSuccess && oMeterReadingCollection.Count > 0)
            {
                foreach (IMeterReading oReading in oMeterReadingCollection)
                {
                    DataRow drConsumption = p_dtConsumption.NewRow();
                    // The month code is month + 12 × year; a reading in month 3 of year 10 gets 3
                    // + 120 = 123, the same kind of code FillDisplayData counts down through.
                    drConsumption["gcMonthCode"] = System.Convert.ToDouble(oReading.ReadingDateTime.Month + (12 * oReading.ReadingDateTime.Year));
                    drConsumption["gcServiceKey"] = (Converter.CastToInt(p_oService.AccountServiceKey));
                    drConsumption["gcReadingKey"] = oReading.ReadingKey;
                    drConsumption["gcConsumption"] = oReading.BillableUsageInCubicFeet;

                    p_dtConsumption.Rows.Add(drConsumption);
                }
                p_dtConsumption.AcceptChanges();
           }
            return oResult;
        }


        /// <summary>
        /// Builds frequency months of display rows, counting back from the current month, with one
        /// row per graphable service per month. Each row holds the total of that service's
        /// consumption rows for that month code, and months with no readings still get a row with a
        /// total of 0. For a frequency of 13 starting from code 123, the loop covers codes 123 down
        /// to 111.
        /// </summary>
        private Result FillDisplayData(int frequency, DataTable p_dtConsumption, ref DataTable p_dtDisplay, IAccountServiceCollection p_oServices)
        {
            Result oResult = Result.Success;

            double dCurrentMonthCode = System.DateTime.Today.Month + (System.DateTime.Today.Year * 12);
            double dTotalConsumption = NullDefault.DoubleDefault;
            double dConsumption = NullDefault.DoubleDefault;
            DataRow[] consumptionData;
            IAccountServiceCollection oServices = ServerApplication.NewComponent(m_ServiceCollectionMoniker, CurrentUser) as IAccountServiceCollection;
            DataRow drDisplay;

            for (int counter = 0; counter < frequency; counter++)
            {
                // loop through list of services
                foreach (IAccountService oService in p_oServices)
                {
                    // only grab the service data if it's "Graphable"
                    if (oService.ServiceOptions.IsGraphable)
                    {
                        // Set the filter to only the particular month/service... and get the consumption
                        consumptionData = p_dtConsumption.Select("gcServiceKey = " + oService.AccountServiceKey + " AND gcMonthCode = " + dCurrentMonthCode);
                        // Reset for each month and service pair so that one total does not carry
                        // into the next.
                        dTotalConsumption = 0;

                        drDisplay = p_dtDisplay.NewRow();
                        drDisplay["gcMonthCode"] = dCurrentMonthCode;
                        drDisplay["gcMonth"] = Converter.CastToString(ConvertMonthCode(dCurrentMonthCode));
                        drDisplay["gcServiceKey"] = oService.AccountServiceKey;
                        drDisplay["gcService"] = oService.ServiceOptions.ServiceDefinition.Service;

                        // And loop through the Datatable that we got for this particular month/Service
                        if (consumptionData.Length > 0)
                        {
                            foreach (DataRow drConsumption in consumptionData)
                            {
                                dConsumption = Convert.ToDouble(drConsumption["gcConsumption"]);
                                dTotalConsumption += dConsumption;
                            }
                            drDisplay["gcTotalConsumption"] = dTotalConsumption;
                        }
                        drDisplay["gcTotalConsumption"] = dTotalConsumption;
                        // and fill the display values
                        p_dtDisplay.Rows.Add(drDisplay);
                        p_dtDisplay.AcceptChanges();
                    }
                }
                // go back until we've hit "frequency" cycles back
                dCurrentMonthCode -= 1;
            }
            return oResult;
        }

        /// <summary>
        /// Turns a month code back into an English month name using its remainder mod 12. Month 12
        /// gives a multiple of 12, so a remainder of 0 is December; for example, 132 % 12 = 0. An
        /// input of NullDefault.DoubleDefault returns NullDefault.StringDefault.
        /// </summary>
        private string ConvertMonthCode(double p_dMonthCode)
        {
            string month = NullDefault.StringDefault;

            if (p_dMonthCode != NullDefault.DoubleDefault)
            {
                int m = Converter.CastToInt(p_dMonthCode % 12);

                switch (m)
                {
                    case 0:
                        month = "December";
                        break;
                    case 1:
                        month = "January";
                        break;
                    case 2:
                        month = "February";
                        break;
                    case 3:
                        month = "March";
                        break;
                    case 4:
                        month = "April";
                        break;
                    case 5:
                        month = "May";
                        break;
                    case 6:
                        month = "June";
                        break;
                    case 7:
                        month = "July";
                        break;
                    case 8:
                        month = "August";
                        break;
                    case 9:
                        month = "September";
                        break;
                    case 10:
                        month = "October";
                        break;
                    case 11:
                        month = "November";
                        break;
                    default:
                        month = NullDefault.StringDefault;
                        break;
                }
            }
            return month;
        }

        #endregion
    }
}
