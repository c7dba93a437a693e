/*
 * Supplies a to-do list grid of expiring surety bonds, with Edit and Delete commands on its rows.
 * InitializeToDoListGrid builds the columns and fills the grid, and UpdateToDoListGrid refills it;
 * both get their rows from LoadExpiringSuretyBond. Edit saves the calling grid's ID in applet
 * state and then opens ManageSuretyBondApplet for the single selected row. When that popup closes,
 * OnSuretyBondPopupClose reads the saved ID back to find and reload the grid. Delete removes each
 * selected bond and reloads the grid in the same call. Hidden key columns carry the IDs that both
 * commands read from row cells.
 */
using System.Collections.Specialized;
using System.Web.UI.WebControls;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.AccessControl;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
    /// <summary>
    /// Errors travel as Result values combined with +=, and methods return them rather than
    /// throwing. Later steps mostly run only while IsSuccess still holds, so a failure early in a
    /// method skips the work after it.
    /// </summary>
    public class ExpiringSuretyBondApplet : VisualApplet, IToDoList
    {
        /// <summary>
        /// SetDefaultValues registers the collection in CompList under this key. It is public, so
        /// code outside this class can see the name.
        /// </summary>
        public const string m_SURETYBONDS = "SuretyBondCollection";
        #region VR Monikers

        private const string m_SURETYBONDCOLLECTIONMoniker = "Welririx.Billing.SuretyBondCollection";
        /// <summary>
        /// OnEditSuretyBond opens this child applet. Its InitView takes the account key and the
        /// bond key, in that order.
        /// </summary>
        private const string m_MANAGESURETYBONDAPPLETMoniker = "Welririx.Billing.ManageSuretyBondApplet";

        #endregion VR Monikers

        #region Control IDs

        /// <summary>
        /// This constant has two jobs. It is the grid's control ID, set in InitializeToDoListGrid.
        /// It is also the state key under which OnEditSuretyBond stores the ID of the grid that
        /// called it.
        /// </summary>
        private const string m_SVGRIDID = "grdExpiringSuretyBond";

        #endregion Control IDs

        #region Message IDs

        /// <summary>
        /// DisplayMessage looks these keys up in the localized strings. If no text is found for a
        /// key, no message box opens.
        /// </summary>
        private const string m_INVALIDSELECTIONFOREDIT = "INVALIDSelectionforEDIT";
        private const string m_INVALIDSELECTIONFORDELETE = "INVALIDSelectionforDELETE";
        private const string m_INVALIDMULTISELECTFOREDIT = "INVALIDMultipleSelectionEdit";

        #endregion Message IDs

        #region Protected Overrides
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            // Removes the grid ID that OnEditSuretyBond stored, together with the base class
            // state.
            ClearStateValue(m_SVGRIDID);
        }
        protected override Result SetDefaultValues()
        {
            Result l_Result = Result.Success;

            #region Set Default Values

            l_Result += base.SetDefaultValues();

            // The collection is created only if the base defaults succeed. If NewComponent gives
            // back nothing usable as ISuretyBondCollection, nothing is registered and no error is
            // added.
            if (l_Result.IsSuccess)
            {
                //get a generic component
                ISuretyBondCollection l_ObjSuretyBondCol = this.NewComponent(
                                                                m_SURETYBONDCOLLECTIONMoniker,
                                                                base.CurrentUser) as ISuretyBondCollection;

                //Add the component to this applet
                if (l_ObjSuretyBondCol != null)
                {
                    CompList.Add(l_ObjSuretyBondCol, m_SURETYBONDS);
                }
            }

            #endregion Set Default Values

            return l_Result;
        }

        #endregion Protected Overrides

        #region Public Overrides
        /// <summary>
        /// Does nothing and always returns Success. The grid is set up by the IToDoList members
        /// further down.
        /// </summary>
        public override Result InitView()
        {
            Result l_Result = Result.Success;

            return l_Result;
        }
        protected override Result InitialLoad()
        {
            Result l_Result = Result.Success;

            #region Call Base Implementation

            l_Result += base.InitialLoad();

            #endregion Call Base Implementation

            return l_Result;
        }
        #endregion Public Overrides

        #region IToDoList Members

        /// <summary>
        /// Sets up the supplied grid from scratch. It gives the grid a fixed ID and width, removes
        /// the designer columns, and turns on paging, sorting and multi-select. It then adds ten
        /// columns, two of them hidden, and finally adds the current expiring bonds as rows. The
        /// column IDs given here are the same strings that OnEditSuretyBond and OnDeleteSuretyBond
        /// use to read row cells, so a rename must be made in both places.
        /// </summary>
        public Result InitializeToDoListGrid(Grid p_grid, IAccessUser p_user, StringDictionary p_parameters)
        {
            Result l_Result = Result.Success;

            #region Set Grid Attributes

            //Give the grid an id
            p_grid.ID = m_SVGRIDID;

            //Give the grid a width
            p_grid.Width = new Unit(75, UnitType.Pixel);

            //Clear all the columns that were initialized in the designer.  This just gets rid
            //of the "Empty column 1" message.
            p_grid.Columns.Clear();

            #endregion Set Grid Attributes

            #region Grid Properties

            // Set the grid properties
            p_grid.RefreshRate = 0;
            // Multi-select lets Delete work on several rows at once. Edit still refuses a
            // selection of more than one row.
            p_grid.MultiSelect = true;
            p_grid.CanPage = true;
            p_grid.CanSort = true;

            #endregion Grid Properties

            #region Add Grid Columns

            GridColumn l_ObjGridColumn;
            // One header variable is reused for every column. Each lookup either overwrites it or
            // is followed by the fallback text, so no header carries over from the column before.
            string l_strColumnHeader = NullDefault.StringDefault;
            Result l_HeaderResult;

            //Create a grid column for Surety Bond Key Column
            l_HeaderResult = Strings.LoadLocalString(ref l_strColumnHeader, this, "gcSuretyBondKey");
            // Each lookup is checked on its own, so only a header that fails to load takes its
            // English fallback.
            if (!l_HeaderResult.IsSuccess)
            {
                l_strColumnHeader = "Surety Bond Key";
            }
            l_ObjGridColumn = new GridColumn("gcSuretyBondKey", l_strColumnHeader);
            l_ObjGridColumn.DataType = DataType.Int;
            l_ObjGridColumn.HideAlways = true;
            l_ObjGridColumn.Bind = "SuretyBond.SuretyBondKey";
            p_grid.Columns.Add(l_ObjGridColumn);
            // KeyColumn names the hidden surety bond key column. This is also the cell that Edit
            // passes on and that Delete uses to build each component it deletes.
            p_grid.KeyColumn = "gcSuretyBondKey";

            //Create a grid column for Account Key Column should be Hidden
            l_ObjGridColumn = new GridColumn("gcAccountKey", "AccountKey");
            l_ObjGridColumn.DataType = DataType.Int;
            l_ObjGridColumn.HideAlways = true;
            l_ObjGridColumn.Bind = "SuretyBond.Account.AccountKey";
            p_grid.Columns.Add(l_ObjGridColumn);

            //Create a grid column for Account Number Column
            l_HeaderResult = Strings.LoadLocalString(ref l_strColumnHeader, this, "gcAccountNumber");
            if (!l_HeaderResult.IsSuccess)
            {
                l_strColumnHeader = "Account Number";
            }
            l_ObjGridColumn = new GridColumn("gcAccountNumber", l_strColumnHeader);
            l_ObjGridColumn.DataType = DataType.Zoom;
            l_ObjGridColumn.ToolTip = "Account Number";
            // The zoom takes its value from the hidden account key column rather than from the
            // account number that is displayed.
            l_ObjGridColumn.ZoomColumn = "gcAccountKey";
            l_ObjGridColumn.Zoom = "Welririx.Billing.AccountInformationViewerApplet";
            l_ObjGridColumn.Bind = "SuretyBond.Account.Number";
            p_grid.Columns.Add(l_ObjGridColumn);
            // Rows are sorted by account number, ascending, until the user picks another column.
            p_grid.SortColumn = "gcAccountNumber";
            p_grid.SortAscending = true;

            //Create a grid column for Policy Number Column
            l_HeaderResult = Strings.LoadLocalString(ref l_strColumnHeader, this, "gcPolicyNumber");
            if (!l_HeaderResult.IsSuccess)
            {
                l_strColumnHeader = "Policy Number";
            }
            l_ObjGridColumn = new GridColumn("gcPolicyNumber", l_strColumnHeader);
            l_ObjGridColumn.DataType = DataType.Zoom;
            l_ObjGridColumn.ToolTip = "Policy Number";
            l_ObjGridColumn.Bind = "SuretyBond.PolicyNumber";
            p_grid.Columns.Add(l_ObjGridColumn);

            //Create a grid column for Policy Amount Column
            l_HeaderResult = Strings.LoadLocalString(ref l_strColumnHeader, this, "gcPolicyAmount");
            if (!l_HeaderResult.IsSuccess)
            {
                l_strColumnHeader = "Policy Amount";
            }
            l_ObjGridColumn = new GridColumn("gcPolicyAmount", l_strColumnHeader);
            l_ObjGridColumn.DataType = DataType.Float;
            l_ObjGridColumn.ToolTip = "Policy Amount";
            l_ObjGridColumn.Bind = "SuretyBond.PolicyAmount";
            p_grid.Columns.Add(l_ObjGridColumn);

            //Create a grid column for Collected Amount Column
            l_HeaderResult = Strings.LoadLocalString(ref l_strColumnHeader, this, "gcCollectedAmount");
            if (!l_HeaderResult.IsSuccess)
            {
                l_strColumnHeader = "Policy Collected";
            }
            l_ObjGridColumn = new GridColumn("gcCollectedAmount", l_strColumnHeader);
            l_ObjGridColumn.DataType = DataType.Float;
            l_ObjGridColumn.ToolTip = "Policy Collected Amount";
            l_ObjGridColumn.Bind = "SuretyBond.CollectedAmount";
            p_grid.Columns.Add(l_ObjGridColumn);

            //Create a grid column for Collected On Column
            l_HeaderResult = Strings.LoadLocalString(ref l_strColumnHeader, this, "gcCollectedOn");
            if (!l_HeaderResult.IsSuccess)
            {
                l_strColumnHeader = "Policy Collected On";
            }
            l_ObjGridColumn = new GridColumn("gcCollectedOn", l_strColumnHeader);
            l_ObjGridColumn.DataType = DataType.Date;
            l_ObjGridColumn.Format = EditBox.TextFormats.ShortDate;
            l_ObjGridColumn.ToolTip = "Policy Collected On";
            l_ObjGridColumn.Bind = "SuretyBond.CollectedOn";
            p_grid.Columns.Add(l_ObjGridColumn);

            //Create a grid column for Effective Date Column
            l_HeaderResult = Strings.LoadLocalString(ref l_strColumnHeader, this, "gcEffectiveDate");
            if (!l_HeaderResult.IsSuccess)
            {
                l_strColumnHeader = "Effective Date";
            }
            l_ObjGridColumn = new GridColumn("gcEffectiveDate", l_strColumnHeader);
            l_ObjGridColumn.DataType = DataType.Date;
            l_ObjGridColumn.Format = EditBox.TextFormats.ShortDate;
            l_ObjGridColumn.ToolTip = "Effective Date";
            l_ObjGridColumn.Bind = "SuretyBond.EffectiveDate";
            p_grid.Columns.Add(l_ObjGridColumn);

            //Create a grid column for Expiry Date Column
            l_HeaderResult = Strings.LoadLocalString(ref l_strColumnHeader, this, "gcExpiryDate");
            if (!l_HeaderResult.IsSuccess)
            {
                l_strColumnHeader = "Expiry Date";
            }
            l_ObjGridColumn = new GridColumn("gcExpiryDate", l_strColumnHeader);
            l_ObjGridColumn.DataType = DataType.Date;
            l_ObjGridColumn.Format = EditBox.TextFormats.ShortDate;
            l_ObjGridColumn.ToolTip = "Expiry Date";
            l_ObjGridColumn.Bind = "SuretyBond.ExpiryDate";
            p_grid.Columns.Add(l_ObjGridColumn);

            //Create a grid column for Contact Column
            l_HeaderResult = Strings.LoadLocalString(ref l_strColumnHeader, this, "gcContact");
            if (!l_HeaderResult.IsSuccess)
            {
                l_strColumnHeader = "Contact";
            }
            l_ObjGridColumn = new GridColumn("gcContact", l_strColumnHeader);
            l_ObjGridColumn.DataType = DataType.Zoom;
            l_ObjGridColumn.ToolTip = "Contact";
            l_ObjGridColumn.Bind = "SuretyBond.Contact.Identity.FullName";
            p_grid.Columns.Add(l_ObjGridColumn);

            #endregion Add Grid Columns

            #region Add Data

            ISuretyBondCollection l_objSuretyBonds = null;

            //Load Surety Bond Info
            l_Result += LoadExpiringSuretyBond(out l_objSuretyBonds);

            if (l_Result.IsSuccess)
            {
                // A failed header lookup above only affects that header, not whether rows are
                // added.
                l_Result += p_grid.AddData(l_objSuretyBonds);
            }

            #endregion Add Data

            return l_Result;
        }

        /// <summary>
        /// Always returns Success; no checks are made for this to-do list.
        /// </summary>
        public Result OnValidate()
        {
            Result l_Result = Result.Success;

            return l_Result;
        }

        /// <summary>
        /// The second string of each command matches the name of a public method of this class,
        /// OnEditSuretyBond or OnDeleteSuretyBond, and both take the grid ID. Keep each string and
        /// its method name in step if either is renamed.
        /// </summary>
        public Result PopulateToDoListActionCommands(MenuCommandCollection p_commands)
        {
            Result l_Result = Result.Success;

            //add new grid commands
            p_commands.Add(new MenuCommand("Edit", "OnEditSuretyBond"));
            p_commands.Add(new MenuCommand("Delete", "OnDeleteSuretyBond"));

            return l_Result;
        }

        /// <summary>
        /// Refills the supplied grid state with a fresh load, the same data InitializeToDoListGrid
        /// adds. AddData runs only if the load succeeded.
        /// </summary>
        public Result UpdateToDoListGrid(
                                        string p_gridId,
                                        GridState p_gsState,
                                        IAccessUser p_user,
                                        StringDictionary p_parameters)
        {
            Result l_Result = Result.Success;

            ISuretyBondCollection l_objSuretyBonds = null;

            //Load Surety Bond Info
            l_Result += LoadExpiringSuretyBond(out l_objSuretyBonds);

            if (l_Result.IsSuccess)
            {
                l_Result += p_gsState.AddData(l_objSuretyBonds);
            }

            return l_Result;
        }

        #endregion IToDoList Members

        #region Grid Commands

        /// <summary>
        /// Opens the bond editor for exactly one selected row. The grid ID is saved to state before
        /// any check, because the close callback has only that ID to find the grid again. Selecting
        /// no rows or several rows shows its own localized message. If the control is found but is
        /// not a GridState, an error Result is returned. If no control is found, the method returns
        /// Success and does nothing.
        /// </summary>
        public Result OnEditSuretyBond(string p_sGridId)
        {
            Result l_Result = Result.Success;

            //save the id of the grid who called OnEditSuretyBond()
            SaveStateValue(m_SVGRIDID, p_sGridId);

            object l_objCtrl = GetControlValueContaining(p_sGridId);

            if (l_objCtrl != null)
            {
                GridState l_ObjGridState = l_objCtrl as GridState;

                if (l_ObjGridState != null)
                {
                    if (l_ObjGridState.SelectedRows.Count > 0)
                    {
                        if (l_ObjGridState.SelectedRows.Count == 1)
                        {
                            // Both keys come from the hidden columns set up in
                            // InitializeToDoListGrid. They are passed in the order that
                            // ManageSuretyBondApplet.InitView declares them, account first.
                            int l_iAccountKey = l_ObjGridState.SelectedRows[0].Cells["gcAccountKey"].Value.CastToInt();
                            int l_iSuretyBondKey = l_ObjGridState.SelectedRows[0].Cells["gcSuretyBondKey"].Value.CastToInt();

                            // OnSuretyBondPopupClose is passed in as the event delegate.
                            // ManageSuretyBondApplet ends a successful save with CloseModalView,
                            // passing the bond key.
                            l_Result += this.CallChildApplet(
                                                m_MANAGESURETYBONDAPPLETMoniker,
                                                new EventDelegate(OnSuretyBondPopupClose),
                                                l_iAccountKey,
                                                l_iSuretyBondKey);
                        }
                        else
                        {
                            l_Result += this.DisplayMessage(m_INVALIDMULTISELECTFOREDIT);
                        }
                    }
                    else
                    {
                        l_Result += this.DisplayMessage(m_INVALIDSELECTIONFOREDIT);
                    }
                }
                else
                {
                    // Reached only when a control was found but it is not a GridState.
                    l_Result += new Result(
                                        this,
                                        ResultCodesApplet.NOTFOUNDControl,
                                        ResultSeverity.Error,
                                        "Could not find grid state in OnEditSuretyBond().");
                }
            }

            return l_Result;
        }

        /// <summary>
        /// Finds the grid through the ID that OnEditSuretyBond saved, reloads the expiring bonds
        /// into it and refreshes it. AddData runs only after a successful load, and Refresh only
        /// after a successful AddData. If the stored value comes back null, nothing happens and
        /// Success is returned.
        /// </summary>
        public Result OnSuretyBondPopupClose(object p_objSuretyBondKey)
        {
            Result l_Result = Result.Success;

            object l_objValue = GetStateValue(m_SVGRIDID).CastToString();

            if (l_objValue != null)
            {
                object l_objCtrl = GetControlValueContaining(l_objValue.CastToString());

                GridState l_ObjGridState = l_objCtrl as GridState;

                if (l_ObjGridState != null)
                {
                    ISuretyBondCollection l_ObjSuretyBonds = null;

                    l_Result += this.LoadExpiringSuretyBond(out l_ObjSuretyBonds);

                    if (l_Result.IsSuccess)
                    {
                        l_Result += l_ObjGridState.AddData(l_ObjSuretyBonds);
                    }

                    if (l_Result.IsSuccess)
                    {
                        l_Result += l_ObjGridState.Refresh(true);
                    }
                }
                else
                {
                    l_Result += new Result(
                                        this,
                                        ResultCodesApplet.NOTFOUNDControl,
                                        ResultSeverity.Error,
                                        "Could not find grid state in OnSuretyBondPopupClose().");
                }
            }

            return l_Result;
        }

        /// <summary>
        /// Deletes every selected bond one at a time. Each delete uses a fresh SuretyBond component
        /// that carries only that row's key. After all deletes succeed, the grid is reloaded and
        /// refreshed. With no selection a message is shown. If no control is found, the method
        /// returns Success and does nothing.
        /// </summary>
        public Result OnDeleteSuretyBond(string p_sGridId)
        {
            Result l_Result = Result.Success;

            object l_objCtrl = GetControlValueContaining(p_sGridId);

            if (l_objCtrl != null)
            {
                GridState l_ObjGridState = l_objCtrl as GridState;

                if (l_ObjGridState != null)
                {
                    if (l_ObjGridState.SelectedRows.Count > 0)
                    {
                        foreach (GridState.GridRow l_ObjGridRow in l_ObjGridState.SelectedRows)
                        {
                            ISuretyBond l_ObjSB = this.NewComponent(
                                                    "Welririx.Billing.SuretyBond",
                                                    CurrentUser.UserInfo) as ISuretyBond;

                            if (l_ObjSB != null)
                            {
                                // Only the key is set before Delete; the bond is not loaded first.
                                l_ObjSB.SuretyBondKey = l_ObjGridRow.Cells["gcSuretyBondKey"]
                                                                    .Value
                                                                    .CastToInt();

                                l_Result += l_ObjSB.Delete();
                            }
                            else
                            {
                                l_Result += new Result(
                                                        this,
                                                        ResultCodesApplet.NULLComponent,
                                                        ResultSeverity.Error,
                                                        "Unable to create SuretyBond object in OnDeleteSuretyBond().");
                            }

                            // A failure from either branch ends the loop. Bonds already deleted
                            // stay deleted, the remaining rows are left alone, and the reload
                            // below is skipped.
                            if (!l_Result.IsSuccess)
                            {
                                break;
                            }
                        }

                        if (l_Result.IsSuccess)
                        {
                            ISuretyBondCollection l_objSBCollection = null;

                            l_Result += this.LoadExpiringSuretyBond(out l_objSBCollection);

                            if (l_Result.IsSuccess)
                            {
                                l_Result += l_ObjGridState.AddData(l_objSBCollection);
                            }

                            if (l_Result.IsSuccess)
                            {
                                l_Result += l_ObjGridState.Refresh(true);
                            }
                        }
                    }
                    else
                    {
                        l_Result += this.DisplayMessage(m_INVALIDSELECTIONFORDELETE);
                    }
                }
                else
                {
                    l_Result += new Result(
                                        this,
                                        ResultCodesApplet.NOTFOUNDControl,
                                        ResultSeverity.Error,
                                        "Could not find grid state in OnDeleteSuretyBond().");
                }
            }

            return l_Result;
        }

        #endregion Grid Commands

        #region Methods

        /// <summary>
        /// Creates a new collection component on every call and loads it with the fixed argument
        /// 30. The out value is assigned in every case, including null when creation failed. The
        /// callers in this class only use it after checking IsSuccess.
        /// </summary>
        private Result LoadExpiringSuretyBond(out ISuretyBondCollection allExpiringSuretyBonds)
        {
            Result l_Result = Result.Success;

            ISuretyBondCollection l_objSuretyBonds = this.NewComponent<ISuretyBondCollection>(this.CurrentUser);

            if (l_objSuretyBonds != null)
            {
                l_Result += l_objSuretyBonds.LoadExpiringSuretyBond(30);
            }
            else
            {
                l_Result += new Result(
                                        this,
                                        ResultCodesApplet.NULLComponent,
                                        ResultSeverity.Error,
                                        "SuretyBondCollection component is NULL in LoadExpiringSuretyBond.");
            }

            allExpiringSuretyBonds = l_objSuretyBonds;

            return l_Result;
        }

        /// <summary>
        /// Looks up the text for a message ID and shows it in a message box. If Strings is null, or
        /// the lookup gives null or empty text, no box opens and nothing is added to the Result. A
        /// failed lookup is returned as the Result.
        /// </summary>
        private Result DisplayMessage(string sMsgID)
        {
            Result l_result = Result.Success;

            string l_strMessage = null;

            if (Strings != null)
            {
                l_result += Strings.LoadLocalString(ref l_strMessage, this, sMsgID);
            }

            if (l_result.IsSuccess && l_strMessage != null && l_strMessage.Length > 0)
            {
                l_result += OpenMessageBox(l_strMessage);
            }

            return l_result;
        }

        #endregion Methods

        #region Structures

        /// <summary>
        /// Numbers for the Result codes this applet raises. TradeWasteGridPopupApplet declares its
        /// own struct with the same name but different values.
        /// </summary>
        public struct ResultCodesApplet
        {
            public static long NULLComponent = 0;
            public static long FAILEDLoad = 1;
            public static long NOTFOUNDControl = 2;
            public static long FAILEDOperation = 3;
        }
        #endregion Structures
    }
}
