/*
 * Shows an account's one-off charges in a popup grid. InitView stores the account key in state and
 * opens the window. InitialLoad then calls RenderOneoffChargesDetail, which reads the key back,
 * loads the charge rows, and looks up each charge's line item to find its bill number. It fills a
 * table shaped by CreateSchemaForOneoffChargeDataTable and hands it to the grdServiceCharge grid.
 * Errors, including exceptions in the row loop, are collected into the returned Result.
 */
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
    /// This applet encapsulates all the business logic required to manage Account One-Off Charge Collection,
    /// OneoffCharge , AccountTransaction and the pages that use it.
    /// </summary>
    public class OneOffChargePopupApplet : ChildVisualApplet
    {


        #region Member Variables

        private const string m_sProductFamily = "Billing";

        /// <summary>
        /// State key for the account whose charges are shown; it holds an int, the NullDefault int
        /// from SetDefaultValues until InitView stores the real key.
        /// </summary>
        private const string ACCOUNT_KEY = "ACCOUNTKEY";

        #endregion Member Variables
        #region Properties



        /// <summary>
        /// This property returns the fully qualified name of the popup page.
        /// </summary>
        protected override string PageUrl
        {
            get
            {
                return PagePath + "/OneOffChargePopup.aspx";

            }
        }
        #endregion
        #region Constructor and Initializers
        /// <summary>
        /// The constructor for the class.
        /// </summary>
        public OneOffChargePopupApplet()
        { }
        #endregion Constructors

        #region State Management

        /// <summary>
        /// Cleans up any state settings in this applet when the Cancel button is pressed.
        /// Calls base.CleanUpStateSettings() to clean up state settings in the base class.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            // The account key is cleared before the base cleanup runs.
            ClearStateValue(ACCOUNT_KEY);
            base.CleanUpStateSettings();
        }
        #endregion
        #region Applet Interface methods
        /// <summary>
        /// This method starts up the view.
        /// </summary>
        public Result InitView(int iAcctKey)
        {

            Result result = Result.Success;
            // The key is kept in state because rendering happens later, in InitialLoad, which
            // reads it back.
            SaveStateValue(ACCOUNT_KEY, iAcctKey);
            

            if (result.IsSuccess)
            {
                // Prepare the view
                result += OpenWindow(PageUrl, 800,536);
            }
            else
            {
                result += new Result(this,
                                     (long)ResultCodesApplet.FAILEDOperation,
                                     ResultSeverity.Error,
                                     "Object failed to load in InitView.");
            }

            return result;
        }



        /// <summary>
        /// Initializes all the properties on the applet to default values.
        /// </summary>
        /// <returns></returns>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            // The key gets its placeholder before base.SetDefaultValues runs, so it is present
            // even if the base call fails; no components are registered in CompList here.
            SaveStateValue(ACCOUNT_KEY, NullDefault.IntDefault);
            result += base.SetDefaultValues();

            return result;
        }

        /// <summary>
        /// Prepares the applet by creating the proper domain objects and sets its initial state
        /// </summary>
        /// <returns></returns>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            // Rendering runs first, and base.InitialLoad runs only if it succeeded; a failure in
            // either skips the tab title and adds a FAILEDOperation result.
            result += RenderOneoffChargesDetail();
            if (result.IsSuccess)
            {
                result += base.InitialLoad();
            }
            if (result.IsSuccess)
            {
                // The tab title is the localized AccountOneOffCharges string.
                result += this.SetViewTabTitle(Welririx.Core.ServerApplication.Strings.LoadLocalString("AccountOneOffCharges", this));
            }
            else
            {
                result += new Result(this,
                                     (long)ResultCodesApplet.FAILEDOperation,
                                     ResultSeverity.Error,
                                     "Initial Load failed.");
            }

            return result;
        }

        /// <summary>
        /// RenderOneoffChargesDetail(). 
        /// This method performs the initial load for the view.
        /// </summary>
        /// <returns></returns>
        private Result RenderOneoffChargesDetail()
        {
            Result result = Result.Success;
            // Components are created anew on each render and used only within this method.
            IOneoffChargeCollection p_OneoffChargeCollection =
                NewComponent("Welririx.Billing.OneOffChargeCollection", CurrentUser) as IOneoffChargeCollection;
            // Unboxing requires an int in state; before InitView runs, it holds the NullDefault
            // int from SetDefaultValues.
            int l_iAccountKey = (int)GetStateValue(ACCOUNT_KEY);
            IAccountTransaction p_AccountTransaction =
                NewComponent("Welririx.Billing.AccountTransaction", CurrentUser) as IAccountTransaction;
            ILineItem p_DILineItem =
                NewComponent("Welririx.Billing.LineItem", CurrentUser) as ILineItem;
            DataSet p_DataSet = new DataSet();
            p_OneoffChargeCollection.Account = l_iAccountKey;
            // Charge rows arrive in the DataSet's first table; each row must carry every column
            // read below, or the indexer throws into the catch block.
            result += p_OneoffChargeCollection.LoadDetailOneoffCharges(ref p_DataSet);
            if (p_AccountTransaction != null)
            {
                if (p_DILineItem != null)
                {
                    DataTable p_OneoffChargeDataTable = new DataTable();
                    CreateSchemaForOneoffChargeDataTable(p_OneoffChargeDataTable);
                    // These two values are reused across rows and overwritten for each charge.
                    long l_lLineItemKey = NullDefault.LongDefault;
                    string l_strBillNumber = NullDefault.StringDefault;
                    try
                    {
                        foreach (DataRow l_Row in p_DataSet.Tables[0].Rows)
                        {
                            // Finds the line item posted for this charge; the shared line item
                            // object is then cleared and reloaded with that key to reach its bill.
                            result += p_AccountTransaction.GetLineItemKeyForOneoffCharge(Converter.CastToInt(l_Row["ONEOFFCHARGEKEY"]), ref l_lLineItemKey);
                            if (result.IsSuccess)
                            {
                                result += p_DILineItem.Clear();
                            }
                            if (result.IsSuccess)
                            {
                                p_DILineItem.LineItemKey = l_lLineItemKey;
                                result += p_DILineItem.LoadByKey();
                                if (result.IsSuccess)
                                {

                                    // Bill keys of 1 or less give an empty bill number, so a key
                                    // of 2 shows the bill's number while 1 shows nothing.
                                    if (p_DILineItem.Bill.BillKey > 1)
                                    {
                                        l_strBillNumber = Converter.CastToString(p_DILineItem.Bill.BillNumber);
                                    }
                                    else
                                    {
                                        l_strBillNumber = NullDefault.StringDefault;
                                    }

                                }
                                else
                                {
                                    result += new Result(this,
                                                        (long)ResultCodesApplet.FAILEDOperation,
                                                        ResultSeverity.Error,
                                                        "Unable to Load Line Item for given key in DisplayDetailOneoffCharges().");
                                }
                            }
                            else
                            {
                                result += new Result(this,
                                                    (long)ResultCodesApplet.FAILEDOperation,
                                                    ResultSeverity.Error,
                                                    "Unable to Get LineItem Key For Service Charge in DisplayDetailOneoffCharges().");
                            }
                            string p_strChargeBy = Converter.CastToString(l_Row["CHARGEDBY"]);
                            // Values follow the schema's column order; quantity and amount become
                            // doubles to match their columns, and the charge key stays a string.
                            p_OneoffChargeDataTable.Rows.Add(Converter.CastToString(l_Row["LINEITEM"]),
                                                             Converter.CastToString(l_Row["Description"]),
                                                             p_strChargeBy,
                                                             Converter.CastToString(l_Row["CHARGEDDTTM"]),
                                                             Converter.CastToDouble(l_Row["QUANTITY"]),
                                                             Converter.CastToDouble(l_Row["AMOUNT"]),
                                                             l_strBillNumber,
                                                             Converter.CastToString(l_Row["ONEOFFCHARGEKEY"])
                                                             );
                        }

                        // Accepting changes marks the added rows as unchanged before the table
                        // goes to the grid.
                        p_OneoffChargeDataTable.AcceptChanges();

                        Grid grd_OneoffChargeData = FindControl("grdServiceCharge") as Welririx.UI.Web.Controls.Grid;

                        if (grd_OneoffChargeData != null)
                        {
                            // The grid is then set to sort on the charge key column, descending.
                            grd_OneoffChargeData.AddData(p_OneoffChargeDataTable, false);
                            grd_OneoffChargeData.SortAscending = false;
                            grd_OneoffChargeData.SortColumn = "gcOneoffChargeKey";
                        }
                        else
                        {
                            result += new Result(this,
                                                (long)ResultCodesApplet.ControlNotFound,
                                                ResultSeverity.Error,
                                                "Unable to find the grid in RenderOneOffChargesDetail().");
                        }
                    }
                    catch (Exception l_Ex)
                    {
                        result += new Result(this,
                                            (long)ResultCodesApplet.FAILEDOperation,
                                            ResultSeverity.Error,
                                            Converter.CastToString(l_Ex.Message));
                    }
                }
                else
                {
                    // If either component could not be created, the table is never built and a
                    // ComponentIsNull result is added.
                    result += new Result(this,
                                        (long)ResultCodesApplet.ComponentIsNull,
                                        ResultSeverity.Error,
                                        "Unable to Create Component for LineItem object in RenderOneOffChargesDetail().");
                }
            }
            else
            {
                result += new Result(this,
                                    (long)ResultCodesApplet.ComponentIsNull,
                                    ResultSeverity.Error,
                                    "Unable to Create Component for AccountTransaction object in RenderOneOffChargesDetail().");
            }

            return result;
        }

        /// <summary>
        /// CreateSchemaForOneoffChargeDataTable() To create the schema for DataTable.
        /// </summary>
        /// <param name="p_DataTable"></param>
        private void CreateSchemaForOneoffChargeDataTable(DataTable p_DataTable)
        {
            // A null table is left unchanged; otherwise eight columns are added in the order
            // RenderOneoffChargesDetail fills them.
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
        #endregion Life Cycle Methods
        #region ResultCodes

        /// <summary>
        /// This struct contains the published result codes that can be
        /// returned from the methods in this class.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NULLComponentInCompList = 0;
            public const long FAILEDOperation = 1;
            /// <summary>
            /// RenderOneoffChargesDetail adds ComponentIsNull when a component cannot be created
            /// and ControlNotFound when the grid is missing.
            /// </summary>
            public const long ComponentIsNull = 2;
            public const long ControlNotFound = 3;
        }

        #endregion ResultCodes
    }
}
