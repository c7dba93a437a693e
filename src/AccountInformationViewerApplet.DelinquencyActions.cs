/*
 * Supports the account viewer's delinquency, collections, lien and bankruptcy sections. The grid
 * loaders turn component data into positional DataTable rows and bind them only when every earlier
 * step succeeded. The two Add...CommandsButton methods build an actions button whose ID
 * ("action_Delinquency" or "action_Collections") and context-menu handler names tie it to the
 * OnClick... handlers. Those handlers read the ID back from VContext.SourceID to find the right
 * grid, then take the selected row's key. They either load an AccountDelinquency, change it and
 * refresh the viewer, or open a child applet that calls OnPopupClose. Penalty runs go from the
 * access check, through the confirmation box, to the child applet and then to
 * OnPenaltyAssessmentRunClose.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Welririx.Core;
using Welririx.Billing;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.Property;
using Button = Welririx.UI.Web.Controls.Button;

namespace Welririx.Billing
{
   /// <summary>
   /// Account information viewer applet.
   /// </summary>
   public partial class AccountInformationViewerApplet : InfoViewerApplet
   {
      /// <summary>
      /// Used for client
      /// </summary>
      /// <param name="p_Grid">Grid to load the lien history into</param>
      /// <returns>Result object</returns>
      public Result LoadLienHistoryGrid(Grid p_Grid)
      {
         // Builds one row for each delinquency history entry in the lien history collection held
         // in CompList, then binds the table to p_Grid. An exception while building rows becomes
         // an error Result, and the grid is then left without data.
         Result l_oResult = Result.Success;
         // Create the datatable for data binding
         DataTable dt = new DataTable();
         // CreateLienHistoryDataTable supplies the columns, and the object arrays below are
         // matched to them by position. The order and count of values in each array must follow
         // that column list, or values land in the wrong columns or the add is rejected.
         CreateLienHistoryDataTable(dt);
         IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
         // The collection is read from CompList by ID and not fetched here, so it must already be
         // loaded. If it is null, the foreach inside the try throws, and that is reported as an
         // error Result instead of escaping.
         IDelinquencyHistoryCollection LienCollection = (IDelinquencyHistoryCollection)CompList.GetByID(m_CompID_LienHistoryCollection);

         if (l_oResult.IsSuccess)
         {
            try
            {
               foreach (IDelinquencyHistory oLien in LienCollection)
               {
                  // Seeding with the NullDefault values keeps the three locals defined before the
                  // branch below overwrites all of them.
                  int iLienKey = NullDefault.IntDefault;
                  string strResolutionByCode = NullDefault.StringDefault;
                  string strComments = NullDefault.StringDefault;
                  // Picks the address lien when its key is above 1 and the parcel lien otherwise.
                  // Example: AddressLien.LienKey 7 gives the address key, resolution code and
                  // comments; AddressLien.LienKey 0 or 1 gives the parcel values, whatever the
                  // parcel key is.
                  if (oLien.AddressLien.LienKey > 1)
                  {
                     iLienKey = oLien.AddressLien.LienKey;
                     strResolutionByCode = oLien.AddressLien.Resolution.Code;
                     strComments = oLien.AddressLien.Comments;
                  }
                  else
                  {
                     iLienKey = oLien.ParcelLien.LienKey;
                     strResolutionByCode = oLien.ParcelLien.Resolution.Code;
                     strComments = oLien.ParcelLien.Comments;
                  }

                  // Dates are turned into short-date strings here, so those columns hold text.
                  // When ResolvedDate equals the NullDefault date, the resolution code and the
                  // resolved date both become a single space. An unresolved entry therefore shows
                  // blank cells, while a resolved one shows its code and date.
                  if (l_oResult.IsSuccess)
                     dt.Rows.Add(new object[] {
                     oLien.DelinquencyHistoryKey, 
                     iLienKey, 
                     oLien.DelinquencyEntryAmount, 
                     oLien.DelinquencyEntryBalance, 
                     oLien.DelinquencyEntryDate.ToShortDateString(),
                     oLien.DelinquentAmount,
                     oLien.Level,
                     oLien.Milestone.Code,
                     oLien.OnHold,
                     oLien.ExtensionDays,
                     oLien.MilestoneDueDate.ToShortDateString(),
                     oLien.MilestoneEntryDate.ToShortDateString(),
                     oLien.MilestoneEntryReason,
                     oLien.ResolvedDate == NullDefault.DateTimeDefault ? " " : strResolutionByCode, 
                     oLien.ResolvedBy.Contact.Identity.FullName, 
                     oLien.ResolvedDate == NullDefault.DateTimeDefault ? " " : oLien.ResolvedDate.ToShortDateString(),
                     strComments
                     });
               }
            }
            catch (System.Exception ex)
            {
               // The exception message, tagged with a method label, is wrapped in an error Result
               // that keeps the exception. Rows added before the failure stay in dt, but the
               // IsSuccess check below stops them from reaching the grid.
               l_oResult += new Result(this, 4, ResultSeverity.Error,
                  Converter.CastToString(ex.Message) + " in LoadAccountDelinquencyGrid()", ex);
            }
         }
         // Populate the grid.
         if (l_oResult.IsSuccess)
         {
            // The grid's own AddData Result is folded into the returned Result, so a failed bind
            // is reported to the caller.
            l_oResult += p_Grid.AddData(dt);
         }
         return l_oResult;
      }
            /// <summary>
      /// Used for client
      /// </summary>
      /// <param name="gdBankruptcy">Grid to load the bankruptcies into</param>
      /// <returns>Result object</returns>
      public Result LoadBankruptcyGrid(Grid gdBankruptcy)
      {
         // Unlike the lien grid, this method fetches its own data. It creates a new bankruptcy
         // collection for the current user and loads it by the viewed account's key before
         // building rows.
         Result l_oResult = Result.Success;
         // Create the datatable for data binding
         DataTable dt = new DataTable();
         // CreateBankruptcyDataTable defines the columns, and the positional arrays below must
         // follow its order.
         CreateBankruptcyDataTable(dt);
         IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
         // Because of the "as" cast, a component that is missing or of another type ends up null,
         // and that case is reported by the else branch further down.
         IBankruptcyCollection bankruptcyCollection = ServerApplication.NewComponent("Welririx.Billing.BankruptcyCollection", this.CurrentUser.UserInfo) as IBankruptcyCollection;
         // A missing account gives ComponentIsNullFromCompList and a missing collection gives
         // ComponentIsNull. In both cases nothing is bound.
         if (oAccount != null)
         {
            if (bankruptcyCollection != null)
            {
               // Account keys of 1 or less are skipped without an error. Example: AccountKey 0
               // loads nothing, binds nothing and returns Success.
               if (oAccount.AccountKey > 1)
               {
                  // If the load fails, the Result stays unsuccessful, so both the row building and
                  // the binding below are skipped.
                  l_oResult += bankruptcyCollection.GetBankruptcyByAccountKey(oAccount.AccountKey);
                  if (l_oResult.IsSuccess)
                  {
                     try
                     {
                        foreach (IBankruptcy oBankruptcy in bankruptcyCollection)
                        {
                           // The number is shown with a "# " prefix, so 123 becomes "# 123".
                           // Granted status shows the literal "Granted", and other statuses show
                           // their enum name. An unresolved bankruptcy (ResolvedDateTime at the
                           // NullDefault date) gets an empty string, not the single space the lien
                           // grid uses.
                           dt.Rows.Add(new object[] {
                              oBankruptcy.BankruptcyKey, 
                              "# " + oBankruptcy.BankruptcyNumber, 
                              oBankruptcy.BankruptcyType.Code, 
                              oBankruptcy.BankruptcyDateTime.ToShortDateString(),
                              oBankruptcy.BankruptcyStatus == BankruptcyStatus.Granted ? "Granted" : oBankruptcy.BankruptcyStatus.ToString() ,
                              oBankruptcy.Comments,
                              oBankruptcy.Resolution.Code,
                              oBankruptcy.ResolvedDateTime == NullDefault.DateTimeDefault ? "" : oBankruptcy.ResolvedDateTime.ToShortDateString(),
                              oBankruptcy.DischargedDebt
                           });
                        }
                     }
                     catch (System.Exception ex)
                     {
                        // Rows built before the exception stay in dt, but the failed Result keeps
                        // them out of the grid.
                        l_oResult += new Result(this, 4, ResultSeverity.Error,
                           Converter.CastToString(ex.Message) + " in LoadBankruptcyGrid()", ex);
                     }
                  }
                  // Binding happens only after both the load and the row building succeeded.
                  if (l_oResult.IsSuccess)
                  {
                     // Populate the grid.
                     l_oResult += gdBankruptcy.AddData(dt);
                     if (l_oResult.IsSuccess)
                     {
                        // The sort is set only after a successful bind. The column name must match
                        // a column the grid knows, so renaming the column in
                        // CreateBankruptcyDataTable also means changing this string.
                        gdBankruptcy.SortColumn = "gcBankruptcyResolution";
                        gdBankruptcy.SortAscending = true;
                     }
                  }
               }
            }
            else
            {
               // Reached when the bankruptcy collection component could not be created or did not
               // cast; no load is tried.
               l_oResult += new Result(this, AccountInformationViewerApplet.CustomCodes.ComponentIsNull, ResultSeverity.Error, 
                  "Unable to Create Component for Bankruptcy object in LoadBankruptcyGrid().");
            }
         }
         else
         {
            // Reached when the viewed account is not in CompList; the collection is created but
            // never used.
            l_oResult += new Result(this, AccountInformationViewerApplet.CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, 
               "ViewAccount not found from CompList in LoadBankruptcyGrid().");
         }
         return l_oResult;
      }
      /// <summary>
      /// Used for client
      /// </summary>
      /// <returns>Result object</returns>
      public Result OnClickGrantExtensionAction()
      {
         // Opens the grant-extension child applet for the selected row. The extension itself is
         // done in that applet, and this method only passes the key and names OnPopupClose as the
         // callback when the popup closes.
         Result l_oResult = Result.Success;
         // Find control value.
         object objGridValue = null;
         // SourceID is the ID of the actions button that raised the command. The two button
         // builders below set "action_Delinquency" and "action_Collections", which lets one
         // handler serve several grids. Any other SourceID leaves objGridValue null and ends in
         // the ControlNotFound error.
         if (this.VContext.SourceID == "action_Delinquency")
         {
            objGridValue = this.GetControlValueContaining("gdAccountDelinquency");
         }
         else
            if (this.VContext.SourceID == "action_Collections")
            {
               objGridValue = this.GetControlValueContaining("gdAccountCollection");
            }
            else if (this.VContext.SourceID == "action_Lien")
            {
               objGridValue = this.GetControlValueContaining("gdAccountLien");
            }

         if (objGridValue != null)
         {
            // The control value must be a GridState; a value of another type makes this cast
            // throw, and nothing here catches it.
            GridState oGridState = (GridState)(object)objGridValue;
            // Ensure one row is checked off from the grid.
            if (oGridState.SelectedRows.Count > 0)
            {
               // Only SelectedKey is used, even when several rows are checked. Converter.CastToInt
               // turns it into the account delinquency key passed to the child applet.
               int iAcctDelinqKey = Converter.CastToInt(oGridState.SelectedKey);
               l_oResult += CallChildApplet("Welririx.Billing.GrantDelinquencyExtensionApplet", 
                  new EventDelegate(this.OnPopupClose), iAcctDelinqKey);
            }
            else
            {
               // With no row checked, the user gets the no-selection message and the Result
               // carries no error.
               l_oResult += DisplayMessage(m_MsgId_NoSelectedItem);
            }
         }
         else
         {
            // This assigns instead of adding, but l_oResult is still Success at this point, so the
            // outcome is the same.
            l_oResult = new Result(this, AccountInformationViewerApplet.CustomCodes.ControlNotFound, ResultSeverity.Error, 
               "gdAccountDelinquency grid control not found in OnClickIncrementDelinquencyAction().");
         }
         return l_oResult;
      }

      /// <summary>
      /// Used for client
      /// </summary>
      /// <returns>Result object</returns>
      public Result OnClickIncrementDelinquencyAction()
      {
         // Changes the delinquency here instead of in a child applet. It creates an
         // AccountDelinquency for the current user, loads it by the selected key, calls Increment
         // and refreshes the whole viewer. Each step runs only if every earlier step succeeded.
         Result l_oResult = Result.Success;
         // Find control value.
         object objGridValue = null;
         if (this.VContext.SourceID == "action_Delinquency")
         {
            objGridValue = this.GetControlValueContaining("gdAccountDelinquency");
         }
         else if (this.VContext.SourceID == "action_Collections")
         {
            objGridValue = this.GetControlValueContaining("gdAccountCollection");
         }
         else if (this.VContext.SourceID == "action_Lien")
         {
            objGridValue = this.GetControlValueContaining("gdAccountLien");
         }

         if (objGridValue != null)
         {
            GridState oGridState = (GridState)(object)objGridValue;
            // Ensure one row is checked off from the grid.
            if (oGridState.SelectedRows.Count > 0)
            {
               // A new component is created on each click, so no delinquency state is carried
               // between actions.
               IAccountDelinquency oDelinquency = (IAccountDelinquency)NewComponent("Welririx.Billing.AccountDelinquency", this.CurrentUser);
               if (oDelinquency != null)
               {
                  // This is an unboxing cast, so SelectedKey must hold a boxed int; a boxed long
                  // or a string would throw InvalidCastException. The grant and resolve handlers
                  // go through Converter.CastToInt instead.
                  oDelinquency.AccountDelinquencyKey = (int)oGridState.SelectedKey;
                  // The key must be set before LoadByKey, because the load reads the record for
                  // whatever key the component holds.
                  l_oResult += oDelinquency.LoadByKey();
                  if (l_oResult.IsSuccess)
                  {
                     // Call needed method.
                     l_oResult += oDelinquency.Increment();
                  }
                  // If the load or the increment failed, the refresh is skipped and the grids keep
                  // showing the state from before the click.
                  if (l_oResult.IsSuccess)
                  {
                     // Refresh 
                     l_oResult += this.RefreshAccountInformationViewer(null);
                  }
               }
               else
               {
                  // Reached when NewComponent returns null; nothing is loaded or changed.
                  l_oResult += new Result(this, AccountInformationViewerApplet.CustomCodes.ComponentIsNull, ResultSeverity.Error, 
                     "oDelinquency object is null in OnClickIncrementDelinquencyAction()");
               }
            }
            else
            {
               // No selected row gives a message instead of an error, matching the other handlers.
               l_oResult += DisplayMessage(m_MsgId_NoSelectedItem);
            }
         }
         else
         {
            l_oResult = new Result(this, AccountInformationViewerApplet.CustomCodes.ControlNotFound, ResultSeverity.Error, 
               "gdAccountDelinquency grid control not found in OnClickIncrementDelinquencyAction().");
         }
         return l_oResult;
      }


      /// <summary>
      /// Used for client
      /// </summary>
      /// <returns>Result object</returns>
      public Result OnClickResolveDelinquencyAction()
      {
         // Mirrors the grant-extension handler but opens the resolve child applet. The resolution
         // happens there, and OnPopupClose runs when it closes.
         Result l_oResult = Result.Success;
         // Find control value.
         object objGridValue = null;
         if (this.VContext.SourceID == "action_Delinquency")
         {
            objGridValue = this.GetControlValueContaining("gdAccountDelinquency");
         }
         else if (this.VContext.SourceID == "action_Collections")
         {
            objGridValue = this.GetControlValueContaining("gdAccountCollection");
         }
         else if (this.VContext.SourceID == "action_Lien")
         {
            objGridValue = this.GetControlValueContaining("gdAccountLien");
         }

         if (objGridValue != null)
         {
            GridState oGridState = (GridState)(object)objGridValue;
            // Ensure one row is checked off from the grid.
            if (oGridState.SelectedRows.Count > 0)
            {
               // The key goes through Converter.CastToInt, so a boxed key of another numeric type
               // is accepted here.
               int iAcctDelinqKey = Converter.CastToInt(oGridState.SelectedKey);
               l_oResult += CallChildApplet("Welririx.Billing.ResolveDelinquencyApplet", 
                  new EventDelegate(this.OnPopupClose), iAcctDelinqKey);
            }
            else
            {
               l_oResult += DisplayMessage(m_MsgId_NoSelectedItem);
            }
         }
         else
         {
            l_oResult = new Result(this, AccountInformationViewerApplet.CustomCodes.ControlNotFound, ResultSeverity.Error, 
               "gdAccountDelinquency grid control not found in OnClickIncrementDelinquencyAction().");
         }
         return l_oResult;
      }

      /// <summary>
      /// Used for client
      /// </summary>
      /// <returns>Result object</returns>
      public Result OnClickDecrementDelinquencyAction()
      {
         // Mirrors the increment handler but calls Decrement. The refresh runs only when the load
         // and the decrement both succeed.
         Result l_oResult = Result.Success;
         // Find control value.
         object objGridValue = null;
         if (this.VContext.SourceID == "action_Delinquency")
         {
            objGridValue = this.GetControlValueContaining("gdAccountDelinquency");
         }
         else if (this.VContext.SourceID == "action_Collections")
         {
            objGridValue = this.GetControlValueContaining("gdAccountCollection");
         }
         else if (this.VContext.SourceID == "action_Lien")
         {
            objGridValue = this.GetControlValueContaining("gdAccountLien");
         }

         if (objGridValue != null)
         {
            GridState oGridState = (GridState)(object)objGridValue;
            // Ensure one row is checked off from the grid.
            if (oGridState.SelectedRows.Count > 0)
            {
               IAccountDelinquency oDelinquency = (IAccountDelinquency)NewComponent("Welririx.Billing.AccountDelinquency", this.CurrentUser);
               if (oDelinquency != null)
               {
                  oDelinquency.AccountDelinquencyKey = (int)oGridState.SelectedKey;
                  // The selected key must match an existing record; if the load fails, neither
                  // Decrement nor the refresh runs.
                  l_oResult += oDelinquency.LoadByKey();
                  if (l_oResult.IsSuccess)
                  {
                     // Call needed method.
                     l_oResult += oDelinquency.Decrement(); 
                  }
                  if (l_oResult.IsSuccess)
                  {
                     // Refresh 
                     l_oResult += this.RefreshAccountInformationViewer(null);
                  }
               }
               else
               {
                  l_oResult += new Result(this, AccountInformationViewerApplet.CustomCodes.ComponentIsNull, ResultSeverity.Error, 
                     "oDelinquency object is null in OnClickDecrementDelinquencyAction()");
               }
            }
            else
            {
               l_oResult += DisplayMessage(m_MsgId_NoSelectedItem);
            }
         }
         else
         {
            l_oResult = new Result(this, AccountInformationViewerApplet.CustomCodes.ControlNotFound, ResultSeverity.Error, 
               "grid control not found in OnClickDecrementDelinquencyAction().");
         }
         return l_oResult;
      }

      /// <summary>
      /// Used for client
      /// </summary>
      /// <returns>Result object</returns>
      public Result OnClickTransferDelinquencyAction()
      {
         // Loads the selected delinquency before opening the transfer child applet. A key that
         // fails to load stops the action before any popup appears. No refresh happens here,
         // because the change is made in the child applet.
         Result l_oResult = Result.Success;
         object objGridValue = null;
         if (this.VContext.SourceID == "action_Delinquency")
         {
            objGridValue = this.GetControlValueContaining("gdAccountDelinquency");
         }
         else if (this.VContext.SourceID == "action_Collections")
         {
            objGridValue = this.GetControlValueContaining("gdAccountCollection");
         }
         else if (this.VContext.SourceID == "action_Lien")
         {
            objGridValue = this.GetControlValueContaining("gdAccountLien");
         }

         if (objGridValue != null)
         {
            GridState oGridState = (GridState)(object)objGridValue;
            // Ensure one row is checked off from the grid.
            if (oGridState.SelectedRows.Count > 0)
            {
               IAccountDelinquency oDelinquency = (IAccountDelinquency)NewComponent("Welririx.Billing.AccountDelinquency", this.CurrentUser);
               if (oDelinquency != null)
               {
                  oDelinquency.AccountDelinquencyKey = (int)oGridState.SelectedKey;
                  l_oResult += oDelinquency.LoadByKey();
                  if (l_oResult.IsSuccess)
                  {
                     // The applet is given the loaded component's key instead of the raw grid
                     // value, so it receives a key that LoadByKey accepted.
                     l_oResult += this.CallChildApplet("Welririx.Billing.DelinquencyTransferApplet", new EventDelegate(this.OnPopupClose), 
                        oDelinquency.AccountDelinquencyKey);
                  }
               }
               else
               {
                  l_oResult += new Result(this, AccountInformationViewerApplet.CustomCodes.ComponentIsNull, ResultSeverity.Error, 
                     "oDelinquency object is null in OnClickTransferDelinquencyAction()");
               }
            }
            else
            {
               l_oResult += DisplayMessage(m_MsgId_NoSelectedItem);
            }
         }
         else
         {
            l_oResult = new Result(this, AccountInformationViewerApplet.CustomCodes.ControlNotFound, ResultSeverity.Error, 
               "grid control not found in OnClickTransferDelinquencyAction().");
         }
         return l_oResult;
      }

      /// <summary>
      /// Used for client
      /// </summary>
      /// <returns>Result object</returns>
      public Result OnClickReleaseHoldAction()
      {
         // Takes the selected delinquency off hold with DisableHold and then refreshes the viewer.
         // Each step is gated on the success of the one before.
         Result l_oResult = Result.Success;
         object objGridValue = null;
         if (this.VContext.SourceID == "action_Delinquency")
         {
            objGridValue = this.GetControlValueContaining("gdAccountDelinquency");
         }
         else if (this.VContext.SourceID == "action_Collections")
         {
            objGridValue = this.GetControlValueContaining("gdAccountCollection");
         }
         else if (this.VContext.SourceID == "action_Lien")
         {
            objGridValue = this.GetControlValueContaining("gdAccountLien");
         }

         if (objGridValue != null)
         {
            // objGridValue is already typed object, so this direct cast behaves the same as the
            // (GridState)(object) form in the other handlers.
            GridState oGridState = (GridState)objGridValue;
            // Ensure one row is checked off from the grid.
            if (oGridState.SelectedRows.Count > 0)
            {
               IAccountDelinquency oDelinquency = (IAccountDelinquency)NewComponent("Welririx.Billing.AccountDelinquency", this.CurrentUser);
               if (oDelinquency != null)
               {
                  oDelinquency.AccountDelinquencyKey = (int)oGridState.SelectedKey;
                  l_oResult += oDelinquency.LoadByKey();
                  if (l_oResult.IsSuccess)
                  {
                     // DisableHold runs only on a delinquency that loaded successfully.
                     l_oResult += oDelinquency.DisableHold();
                  }
                  if (l_oResult.IsSuccess)
                  {
                     // Refresh
                     l_oResult += this.RefreshAccountInformationViewer(null);
                  }
               }
               else
               {
                  l_oResult += new Result(this, AccountInformationViewerApplet.CustomCodes.ComponentIsNull, ResultSeverity.Error, 
                     "oDelinquency object is null in OnClickHoldDelinquencyAction()");
               }
            }
            else
            {
               l_oResult += DisplayMessage(m_MsgId_NoSelectedItem);
            }
         }
         else
         {
            l_oResult = new Result(this, AccountInformationViewerApplet.CustomCodes.ControlNotFound, ResultSeverity.Error, 
               "gdAccountDelinquency grid control not found in OnClickHoldDelinquencyAction().");
         }
         return l_oResult;
      }
      /// <summary>
      /// Used for client
      /// </summary>
      /// <returns>Result object</returns>
      public Result OnClickHoldDelinquencyAction()
      {
         // The hold counterpart of the release handler: it calls EnableHold and refreshes only if
         // the load and the hold both succeed.
         Result l_oResult = Result.Success;
         object objGridValue = null;
         if (this.VContext.SourceID == "action_Delinquency")
         {
            objGridValue = this.GetControlValueContaining("gdAccountDelinquency");
         }
         else if (this.VContext.SourceID == "action_Collections")
         {
            objGridValue = this.GetControlValueContaining("gdAccountCollection");
         }
         else if (this.VContext.SourceID == "action_Lien")
         {
            objGridValue = this.GetControlValueContaining("gdAccountLien");
         }

         if (objGridValue != null)
         {
            GridState oGridState = (GridState)objGridValue;
            // Ensure one row is checked off from the grid.
            if (oGridState.SelectedRows.Count > 0)
            {
               IAccountDelinquency oDelinquency = (IAccountDelinquency)NewComponent("Welririx.Billing.AccountDelinquency", this.CurrentUser);
               if (oDelinquency != null)
               {
                  oDelinquency.AccountDelinquencyKey = (int)oGridState.SelectedKey;
                  l_oResult += oDelinquency.LoadByKey();
                  if (l_oResult.IsSuccess)
                  {
                     // EnableHold is called on the freshly loaded record, so the change applies to
                     // the key the user selected.
                     l_oResult += oDelinquency.EnableHold();
                  }
                  if (l_oResult.IsSuccess)
                  {
                     // Refresh
                     l_oResult += this.RefreshAccountInformationViewer(null);
                  }
               }
               else
               {
                  l_oResult += new Result(this, AccountInformationViewerApplet.CustomCodes.ComponentIsNull, ResultSeverity.Error, 
                     "oDelinquency object is null in OnClickHoldDelinquencyAction()");
               }
            }
            else
            {
               l_oResult += DisplayMessage(m_MsgId_NoSelectedItem);
            }
         }
         else
         {
            l_oResult = new Result(this, AccountInformationViewerApplet.CustomCodes.ControlNotFound, ResultSeverity.Error, 
               "gdAccountDelinquency grid control not found in OnClickHoldDelinquencyAction().");
         }
         return l_oResult;
      }
      /// <summary>
      /// Runs when the penalty-run child applet closes, with the run type as the first argument.
      /// Only Account and AccountUpdate runs refresh the viewer, so an AccountProjection run from
      /// OnClickProjectPenalty leaves the display as it was. An empty argument array throws here,
      /// and a non-null first argument must be a boxed PenaltyRunType for the cast.
      /// </summary>
      public Result OnPenaltyAssessmentRunClose(params object[] p_Obj)
      {
         Result l_oResult = Result.Success;
         // A null run type skips the refresh and returns Success.
         if (p_Obj[0] != null)
         {
            PenaltyRunType psPenaltyType = (PenaltyRunType)p_Obj[0];
            // Refreshes account information viewer on penalty close.
            if (psPenaltyType.Equals(PenaltyRunType.Account) || 
               psPenaltyType.Equals(PenaltyRunType.AccountUpdate))
            {
               l_oResult += RefreshAccountInformationViewer(null);
            }
         }
         return l_oResult;
      }
      /// <summary>
      /// Penalize method called when running penalty Assessment for current 
      /// Account view.
      /// </summary>
      /// <returns>Result of the calculate penalty method</returns>
      public Result OnClickPenalizeAccount()
      {
         // Checks the access right, then asks for confirmation. The run itself starts only in
         // OnConfirmPenalize, which the question box calls back.
         Result l_oResult = Result.Success;
         if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_PenaltyAssessment_Create))
         {
            // The question box is named by the "PenalizeConfirmation" string, and its answer comes
            // back through OnConfirmPenalize.
            l_oResult += OpenQuestionBox("PenalizeConfirmation", new EventDelegate(OnConfirmPenalize));
         }
         else
         {
            // Without the access right, the user gets the no-access message filled in with the
            // action text, and no question box opens.
            l_oResult += DisplayMessage(m_MsgId_NoAccRight, "running Penalty Assessment");
         }
         return l_oResult;
      }


      /// <summary>
      /// Callback for the penalize confirmation box; it starts a penalty run only for a "Yes"
      /// answer.
      /// </summary>
      public Result OnConfirmPenalize(params object[] args)
      {
         Result l_oResult = Result.Success;
         // The test is an exact, case-sensitive match on "Yes". Empty arguments or any other
         // answer do nothing and return Success.
         if ((args.Length > 0) && (Converter.CastToString(args[0]).Equals("Yes")))
         {
            IAccount oAccount = (IAccount)this.CompList.GetByID(m_COMPID_AccountView);
            // The run is typed Account and dated now by the server. When the applet closes,
            // OnPenaltyAssessmentRunClose therefore refreshes the viewer.
            l_oResult += this.CallChildApplet(
               m_PenaltyRunOneOffAppletMoniker,
               new EventDelegate(OnPenaltyAssessmentRunClose),
               oAccount, PenaltyRunType.Account, ServerApplication.GetDateNow());
         }
         return l_oResult;
      }

      /// <summary>
      /// Project Current Penalty action method called when running penalty Assessment 
      /// for current Account view.
      /// </summary>
      /// <returns>Result of the project to date penalty method</returns>
      public Result OnClickProjectPenalty()
      {
         // Starts a projection run at once, without asking for confirmation, and with the same
         // access right as the real penalty run. Its AccountProjection type is one the close
         // callback does not refresh for.
         Result l_oResult = Result.Success;
         if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_PenaltyAssessment_Create))
         {
            IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);
            // A missing account gives a ComponentIsNullFromCompList error instead of opening the
            // applet.
            if (oAccount != null)
            {
               l_oResult += this.CallChildApplet(
                  m_PenaltyRunOneOffAppletMoniker,
                  new EventDelegate(OnPenaltyAssessmentRunClose),
                  oAccount, PenaltyRunType.AccountProjection, ServerApplication.GetDateNow());
            }
            else
            {
               l_oResult += new Result(this, AccountInformationViewerApplet.CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, 
                  "oAccount object not found from CompList in OnClickProjectPenalty()");
            }
         }
         else
         {
            l_oResult += DisplayMessage(m_MsgId_NoAccRight, "running Penalty Assessment");
         }
         return l_oResult;
      }
      /// <summary>
      /// Used to add the commands button to the AccountDelinquency group box.
      /// </summary>
      /// <returns>Result of the add acion</returns>
      private Result AddDelinquencyActionCommandsButton()
      {
         // Puts an actions button in the delinquency group box header. Its context menu holds only
         // the commands the user has rights to. Each MenuCommand names its handler method by
         // string, so renaming a handler means changing the matching string here.
         Result l_oResult = Result.Success;

         // Find Grid.
         GroupBox oGroupControl = (GroupBox)FindControl("gbAccountDelinquency");
         // Both controls must exist; otherwise a ControlNotFound error is returned and no button
         // is built.
         Grid oGridControl = (Grid)FindControl("gdAccountDelinquency");
         if (oGroupControl != null && oGridControl != null)
         {

            // The count starts at NullDefault.IntDefault and the test below compares with the same
            // value. So the button is added only if at least one command was added.
            int iMenuCount = NullDefault.IntDefault;
            // Set the grid to use the toolBar for features with it as the title container ID.
            oGridControl.TitleContainerId = oGroupControl.ClientID;
            // Setup the button and add it to the form then configure the commands and context menu.
            Button oActionsButton = new Button();
            // The icons to use are 16x16
            oActionsButton.UpImageUrl = "MyWelririxApplet/Icon_Action.gif";
            // The up and over images give the button its normal and hover icons.
            oActionsButton.OverImageUrl = "MyWelririxApplet/Icon_Action_mouseover.gif";
            // Each access right that passes adds one menu entry: a label and the name of the
            // handler to call. With none granted, the button is thrown away.
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Delinquency_Decrement))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Decrement Delinquency", "OnClickDecrementDelinquencyAction"));
               iMenuCount++;
            }
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Delinquency_Increment))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Increment Delinquency", "OnClickIncrementDelinquencyAction"));
               iMenuCount++;
            }
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Delinquency_Hold))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Hold at Current Level", "OnClickHoldDelinquencyAction"));
               iMenuCount++;
            }
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Delinquency_Release))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Release from Hold", "OnClickReleaseHoldAction"));
               iMenuCount++;
            }
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Delinquency_GrantExt))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Grant Extension", "OnClickGrantExtensionAction"));
               iMenuCount++;
            }
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Delinquency_Resolve))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Resolve", "OnClickResolveDelinquencyAction"));
               iMenuCount++;
            }
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Delinquency_Transfer))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Transfer", "OnClickTransferDelinquencyAction"));
               iMenuCount++;
            }
            // If no entries were added, nothing is put on the page and the method still returns
            // Success.
            if (iMenuCount > NullDefault.IntDefault)
            {
               oGroupControl.Controls.Add(oActionsButton);
               // The ID is the SourceID the handlers test to find the delinquency grid. It is set
               // before ClientID is read on the next line, so the header gets the client ID built
               // from this ID.
               oActionsButton.ID = "action_Delinquency";
               // Add toolbar to grouper.
               oGroupControl.HeaderButtons.Add(oActionsButton.ClientID);
            }
         }
         else
         {
            // The error covers a missing group box or a missing grid, although the message names
            // only the group box.
            l_oResult += new Result(this, CustomCodes.ControlNotFound,
               ResultSeverity.Error, "AccountDelinquency group box not found in AddDelinquencyActionCommandsButton().");
         }
         return l_oResult;
      }
      /// <summary>
      /// Used to create the Account Delinquency datatable to load the Grid.
      /// </summary>
      /// <param name="p_DataTable">The datatable to create the columns on</param>
      private void CreateAccountDelinquencyDataTable(System.Data.DataTable p_DataTable)
      {
         // Adds fourteen typed columns to the given table; a null table is ignored. Rows for it
         // must supply values in this order. The date, extension-day and hold columns are strings,
         // so sorting them compares text, and gcEntryAmount is double while the balance columns
         // are decimal.
         if (p_DataTable != null)
         {
            p_DataTable.Columns.Add(new DataColumn("gcAcctDelinqKey", typeof(int)));
            p_DataTable.Columns.Add(new DataColumn("gcBillType", typeof(string)));
            p_DataTable.Columns.Add(new DataColumn("gcLevel", typeof(string)));
            p_DataTable.Columns.Add(new DataColumn("gcMileStone", typeof(string)));
            p_DataTable.Columns.Add(new DataColumn("gcBalance", typeof(decimal)));
            p_DataTable.Columns.Add(new DataColumn("gcEntryAmount", typeof(double)));
            p_DataTable.Columns.Add(new DataColumn("gcEntryBalance", typeof(decimal)));
            p_DataTable.Columns.Add(new DataColumn("gcDelinqEntryDate", typeof(string)));
            p_DataTable.Columns.Add(new DataColumn("gcMSEntryDate", typeof(string)));
            p_DataTable.Columns.Add(new DataColumn("gcMSDueDate", typeof(string)));
            p_DataTable.Columns.Add(new DataColumn("gcExtDays", typeof(string)));
            p_DataTable.Columns.Add(new DataColumn("gcHold", typeof(string)));
            p_DataTable.Columns.Add(new DataColumn("gcNextMSDate", typeof(string)));
            p_DataTable.Columns.Add(new DataColumn("gcComments", typeof(string)));
         }
      }
      /// <summary>
      /// Used to add the commands button to the AccountCollections group box.
      /// </summary>
      /// <returns>Result of the add acion</returns>
      private Result AddCollectionActionCommandsButton()
      {
         // Same pattern as the delinquency builder, for the collection group box and grid, gated
         // by the Collections access rights. The commands go to the same handlers, which pick the
         // collection grid because the button ID is "action_Collections".
         Result l_oResult = Result.Success;

         // Find Grid.
         GroupBox oGroupControl = (GroupBox)FindControl("gbCollection");
         // Both the group box and the collection grid must be found, or no button is built.
         Grid oGridControl = (Grid)FindControl("gdAccountCollection");
         if (oGroupControl != null && oGridControl != null)
         {
            
            // As in the delinquency builder, this counts the commands added so that an empty menu
            // never reaches the page.
            int iMenuCount = NullDefault.IntDefault;
            // Set the grid to use the toolBar for features with it as the title container ID.
            oGridControl.TitleContainerId = oGroupControl.ClientID;
            // Setup the button and add it to the form then configure the commands and context menu.
            Button oActionsButton = new Button();
            // The icons to use are 16x16
            oActionsButton.UpImageUrl = "MyWelririxApplet/Icon_Action.gif";
            // Same icons as the delinquency button, so both headers look alike.
            oActionsButton.OverImageUrl = "MyWelririxApplet/Icon_Action_mouseover.gif";
            // The decrement and increment labels say "Collections", but they call the same
            // handlers as the delinquency menu.
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Collections_Decrement))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Decrement Collections", "OnClickDecrementDelinquencyAction"));
               iMenuCount++;
            }
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Collections_Increment))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Increment Collections", "OnClickIncrementDelinquencyAction"));
               iMenuCount++;
            }
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Collections_Hold))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Hold at Current Level", "OnClickHoldDelinquencyAction"));
               iMenuCount++;
            }
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Collections_Release))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Release from Hold", "OnClickReleaseHoldAction"));
               iMenuCount++;
            }
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Collections_GrantExt))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Grant Extension", "OnClickGrantExtensionAction"));
               iMenuCount++;
            }
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Collections_Resolve))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Resolve", "OnClickResolveDelinquencyAction"));
               iMenuCount++;
            }
            if (CurrentUser.HasAccess(AccountInformationViewerApplet.accid_Collections_Transfer))
            {
               oActionsButton.ContextMenu.Add(new MenuCommand("Transfer", "OnClickTransferDelinquencyAction"));
               iMenuCount++;
            }
            // The button is added only if at least one Collections right gave a command.
            if (iMenuCount > NullDefault.IntDefault)
            {
               oGroupControl.Controls.Add(oActionsButton);
               // The handlers compare this exact string with VContext.SourceID, so it must stay in
               // step with their checks.
               oActionsButton.ID = "action_Collections";
               // Add toolbar to grouper.
               oGroupControl.HeaderButtons.Add(oActionsButton.ClientID);
            }
         }
         else
         {
            // Returned when either control is missing; the message names only the collection group
            // box.
            l_oResult += new Result(this, CustomCodes.ControlNotFound,
               ResultSeverity.Error, "AccountCollection group box not found in AddCollectionActionCommandsButton().");
         }
         return l_oResult;
      }
   }
}
