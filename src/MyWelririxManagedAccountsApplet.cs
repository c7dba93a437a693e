/*
 * Provides a dashboard to-do grid of accounts. InitializeToDoListGrid stores a new empty account
 * collection in state under "Accounts", builds the grid columns bound to that same name, and then
 * loads data into it. UpdateToDoListGrid refreshes the grid state and reloads into the collection
 * already stored. LoadAccountsForDisplay filters on account status, adds one condition picked from
 * the user's saved view preference (written by EditMyWelririxManagedAccountsApplet), orders by
 * account number and hands the results to the grid state. InitView, OnValidate and
 * PopulateToDoListActionCommands return Success without doing any work.
 */
using System;
using System.Collections.Specialized;
using ACM = Welririx.Core.AccessControl;
using ADO = Welririx.Core.Data;
using BCS = Welririx.Core.Business;
using BC = Welririx.Billing;
using UI = Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;

namespace Welririx.Billing
{
    /// <summary>
    /// Server-browser compliant implementation of the MyWelririxManagedAccountsApplet applet.
    /// </summary>
    public class MyWelririxManagedAccountsApplet : VisualApplet, Welririx.UI.Web.Controls.IToDoList
    {
        private const string AccountMoniker = "Welririx.Billing.Account";
        private const string AccountsMoniker = "Welririx.Billing.AccountCollection";
        /// <summary>
        /// This name is both the state key for the account collection and the grid's Bind value.
        /// The two uses must stay identical.
        /// </summary>
        private const string SessionListIdentifier = "Accounts";

        #region IToDoList

        /// <summary>
        /// Init view on the static to do list grid
        /// </summary>
        public Welririx.Core.Result InitView(object key)
        {
           return Core.Result.Success;
        }

        /// <summary>
        /// Cleanup key items before state is unloaded.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            // Removes the collection that InitializeToDoListGrid put into state.
            this.ClearStateValue(SessionListIdentifier);
        }

        public Welririx.Core.Result InitializeToDoListGrid(Welririx.UI.Web.Controls.Grid grid, ACM.IAccessUser user, StringDictionary parameters)
        {
            Core.Result result = Core.Result.Success;
            // The collection must be in state before loading, because LoadAccountsForDisplay
            // fetches it by this key rather than taking it as a parameter.
            this.SaveStateValue(SessionListIdentifier, NewComponent<IAccountCollection>());
            result = this.InitializeGrid(grid);

            // Data loads only if the grid setup succeeded. The load result then replaces the setup
            // result.
            if (result.IsSuccess)
            {
                // Load data.
                result = this.LoadAccountsForDisplay(grid.State);
            }

            return result;
        }

        public Welririx.Core.Result UpdateToDoListGrid(string gridID, Welririx.UI.Web.Controls.GridState gridState, ACM.IAccessUser user, StringDictionary parameters)
        {
            Core.Result result = Core.Result.Success;
            // This relies on the collection stored earlier by InitializeToDoListGrid. No new
            // collection is created here.
            gridState.Refresh(true);

            // Load data.
            result = this.LoadAccountsForDisplay(gridState);

            return result;
        }

        public Welririx.Core.Result OnValidate()
        {
            return Core.Result.Success;
        }

        public Welririx.Core.Result PopulateToDoListActionCommands(Welririx.UI.Web.Controls.MenuCommandCollection commands)
        {
            return Core.Result.Success;
        }

        #endregion

        #region Private and protected methods

        /// <summary>
        /// Loads the data into the grid source data.
        /// </summary>
        private Welririx.Core.Result LoadAccountsForDisplay(Welririx.UI.Web.Controls.GridState state)
        {
            Core.Result result = Core.Result.Success;
            //get the account collection
            IAccountCollection accounts = this.GetStateValue<IAccountCollection>(SessionListIdentifier);
            DBOperativeCollection dbos = new DBOperativeCollection();

            // These two conditions compare the account status against Active and against Pending
            // with NotEqual. The view-specific condition chosen below is added to the same
            // collection.
            dbos.Add(new IDOperativeByCommonID("Billing", "Account.Status", ComparisonOperator.NotEqual, AccountStatus.Active));
            dbos.Add(new IDOperativeByCommonID("Billing", "Account.Status", ComparisonOperator.NotEqual, AccountStatus.Pending));

            /*there are a couple of user preference setting
              1. comment only (all responsible parties)
              2. Assigned to user
              3. Supervised by user - this would be all the staff that belong to a user group where the supervisor is the current user
              4. Responsible for user id // these they are responsible for which is NOT all handled by the supervisor this is the priveleged user
             */

            string pref = CurrentUser.Preferences.Get(EditMyWelririxManagedAccountsApplet.ManagedAccountsPreferenceView) as string;

            // If the preference was never saved, pref is null. A null or any unrecognized string
            // falls to the default case.
            switch (pref)
            {
                // Matches the account's assigned employee ID against the current user's trimmed
                // employee ID.
                case "Assigned":
                    dbos.Add(new IDOperativeByCommonID("Billing", "Account.AssignedTo.EmployeeID", ComparisonOperator.FullLike,
                        CurrentUser.Employee.EmployeeID.Trim()));
                    break;
                // Matches on the employee ID of the supervisor of the assigned employee, so the
                // list shows accounts assigned to that supervisor's staff.
                case "Supervisor":
                    dbos.Add(new IDOperativeByCommonID("Billing", "Account.AssignedTo.Supervisor.EmployeeID", ComparisonOperator.FullLike,
                        CurrentUser.Employee.EmployeeID.Trim()));      // by supervisor
                    break;
                case "Responsible":
                    string respColumn = "RESP";
                    // On SQL Server the RESP column is wrapped in UPPER. Other vendors compare it
                    // as stored.
                    if (CurrentUser.GetProvider().PlatformVendor == PlatformVendor.SqlServer)
                        respColumn = "UPPER(RESP)";

                    // Single quotes in the employee ID are doubled so the ID stays inside the
                    // quoted literal. For example, " AB'C " becomes EMPID = 'AB''C'.
                    string respTable = "(select " + respColumn + " from Resources.EMPRESP where EMPID = '" + CurrentUser.Employee.EmployeeID.Trim().Replace("'", "''") + "')";
                    // The subquery text is passed as a free-form operand of the In comparison. The
                    // responsibility code must appear among the RESP values listed for the
                    // employee.
                    dbos.Add(new IDOperativeByCommonID("Billing", "Account.Responsibility.Code", ComparisonOperator.In, new IDOpFreeForm(respTable)));
                    break;

                default:
                    // These two conditions, for assigned employee ID not equal to a single space
                    // and responsibility code not equal to a single space, are joined with Or
                    // inside one nested group. That group is then added alongside the status
                    // conditions.
                    DBOperativeCollection inner = new DBOperativeCollection();
                    inner.Add(new IDOperativeByCommonID("Billing", "Account.AssignedTo.EmployeeID", ComparisonOperator.NotEqual ," "));
                    inner.Add(new IDOperativeByCommonID("Billing", "Account.Responsibility.Code", ComparisonOperator.NotEqual ," "));
                    dbos.Add(new IDOpNestCollection(inner, Concatinator.Or, Concatinator.None));
                    break;
            }

            //order by
            DBOperativeCollection orderBy = new DBOperativeCollection();
            // Orders results by account number, the same column set as the grid's SortColumn.
            IDOperative opOrderByOverDue = new IDOperativeByCommonID("Billing", "Account.Number");
            orderBy.Add(opOrderByOverDue);

            // Runs the query with the filters and ordering built above. If it fails, the grid
            // state is not updated.
            result = accounts.Load(null, dbos, orderBy, true, true, MappingScope.Display);

            if (result.IsSuccess)
            {
                // The loaded collection is added to the grid state and refreshed so the new rows
                // appear.
                state.AddData(accounts);
                state.Refresh(true);
            }
            return result;
        }

        /// <summary>
        /// Common routine to create and initalize the grid object
        /// </summary>
        private Welririx.Core.Result InitializeGrid(Welririx.UI.Web.Controls.Grid grid)
        {
            Welririx.Core.Result result = Core.Result.Success;

            grid.UseBindForId = true;
            grid.MultiSelect = false;
            // Bind uses the same name as the state key, so the grid is linked to the collection
            // stored under "Accounts".
            grid.Bind = SessionListIdentifier;


            //AccountKey
            Welririx.UI.Web.Controls.GridColumn gc = new Welririx.UI.Web.Controls.GridColumn("Account.AccountKey", "Account Key", "Account.AccountKey");
            // The key column is hidden but serves as the grid's KeyColumn and as the zoom key for
            // the account number column.
            gc.HideAlways = true;
            gc.DataType = Welririx.UI.Web.Controls.DataType.Int;
            gc.DecimalPlaces = 0;
            gc.Moniker = AccountMoniker;
            grid.Columns.Add(gc);
            grid.KeyColumn = "Account.AccountKey";


            //Account Number

            gc = new Welririx.UI.Web.Controls.GridColumn("Account.Number", "Account #", "Account.Number");
            gc.Width = new System.Web.UI.WebControls.Unit(150, System.Web.UI.WebControls.UnitType.Pixel);
            // Zooming on an account number opens the account viewer applet, passing the hidden
            // AccountKey value.
            gc.ZoomColumn = "Account.AccountKey";
            gc.Zoom = "Welririx.Billing.AccountInformationViewerApplet";
            gc.Moniker = AccountMoniker;
            gc.ZoomAccessID = 36321;
            grid.Columns.Add(gc);
            grid.SortColumn = "Account.Number";

            //customer
            gc = new Welririx.UI.Web.Controls.GridColumn("Account.Customer", "Customer", "Account.Customer");
            gc.Width = new System.Web.UI.WebControls.Unit(180, System.Web.UI.WebControls.UnitType.Pixel);
            grid.Columns.Add(gc);

            // Service Address
            gc = new Welririx.UI.Web.Controls.GridColumn("Account.Address", "Address", "Account.Address");
            gc.Width = new System.Web.UI.WebControls.Unit(180, System.Web.UI.WebControls.UnitType.Pixel);
            gc.SourceMoniker = "Welririx.Property.AddressColumnsApplet";
            // The address cell is rendered by the AddressColumnsApplet in Compact mode rather than
            // from the raw value.
            gc.SourceMode = "Compact";
            grid.Columns.Add(gc);

            // The Cycle column exists only when the "Utility Billing" server license is purchased,
            // so the column set differs between installations.
            if (this.CurrentUser.HasPurchasedServerLicense("Utility Billing"))
            {
                //Billing Cycle
                gc = new Welririx.UI.Web.Controls.GridColumn("Account.BillingCycle.Code", "Cycle", "Account.BillingCycle.Code");
                grid.Columns.Add(gc);
            }
            //Assigned To
            gc = new Welririx.UI.Web.Controls.GridColumn("Account.AssignedTo.EmployeeID", "Assigned To", "Account.AssignedTo.EmployeeID");
            gc.Width = new System.Web.UI.WebControls.Unit(100, System.Web.UI.WebControls.UnitType.Pixel);
            grid.Columns.Add(gc);

            //Responsibility
            gc = new Welririx.UI.Web.Controls.GridColumn("Account.Responsibility.Code", "Responsibility", "Account.Responsibility.Code");
            gc.Width = new System.Web.UI.WebControls.Unit(100, System.Web.UI.WebControls.UnitType.Pixel);
            grid.Columns.Add(gc);

            //Open date
            gc = new Welririx.UI.Web.Controls.GridColumn("Account.OpenDate", "Open Date", "Account.OpenDate");
            gc.Width = new System.Web.UI.WebControls.Unit(80, System.Web.UI.WebControls.UnitType.Pixel);
            // Open dates are typed as DateTime and shown in short date format. The Billing Status
            // Date column below is configured the same way.
            gc.Format = Welririx.UI.Web.Controls.EditBox.TextFormats.ShortDate;
            gc.DataType = Welririx.UI.Web.Controls.DataType.DateTime;
            grid.Columns.Add(gc);

            //Billing Status
            gc = new Welririx.UI.Web.Controls.GridColumn("Account.BillingStatus.Code", "Billing Status", "Account.BillingStatus.Code");
            gc.Width = new System.Web.UI.WebControls.Unit(80, System.Web.UI.WebControls.UnitType.Pixel);
            grid.Columns.Add(gc);

            // Billing Status Date
            gc = new Welririx.UI.Web.Controls.GridColumn("Account.BillingStatusDateTime", "Billing Status Date", "Account.BillingStatusDateTime");
            gc.Format = Welririx.UI.Web.Controls.EditBox.TextFormats.ShortDate;
            gc.DataType = Welririx.UI.Web.Controls.DataType.DateTime;
            grid.Columns.Add(gc);

            return result;
        }

        #endregion
    }
}
