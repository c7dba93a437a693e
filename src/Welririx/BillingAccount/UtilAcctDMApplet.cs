/*
 * Supplies two billing-menu page functions. Each one fills a tab with a user control, looks up
 * utility-account balances for one key, and renders them as an HTML summary inside that control.
 * DMTabUtilAcctAddr filters the balance row by address key and loads UtilAcctDMAddr.ascx, while
 * DMTabUtilAcctContact selects the same columns by contact key and loads UtilAcctDMContact.ascx.
 * Both queue a CmdFillTab on the page, preload its child controls, query through DataServices with
 * the default provider of a new address component, and pass the DataSet to the matching
 * MakeHTMLReport method. The markup goes into the SubProcessBox found by ID, and the Result of the
 * last step that ran is returned.
 */
namespace Welririx.BillingAccount
{
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using System;
using System.Data;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


/// <summary>
/// Applet holding the two menu functions. It keeps no fields, so each call builds its own command,
/// query and HTML, and nothing carries over from one call to the next.
/// </summary>
public class UtilAcctDMApplet : ContainedVisualApplet
    {
    /// <summary>
    /// Constructor
    /// </summary>
    public UtilAcctDMApplet()
        {
        }



    /// <summary>
    /// This is the Address Utility Accounts page event from the Utilities-Address-Billing menu.
    /// </summary>
    /// <param name="keys"></param>
    /// <returns></returns>
    [MFunction(
      Name = "Address Utility Accounts",
      Description = "Address - Utility Accounts - Functions",
      Parameters = "Addr Key")]
    public Result DMTabUtilAcctAddr(params object[] keys)
        {
        // keys[0] must be a string or null because of the cast; any other type throws
        // InvalidCastException before anything is queued. It names the target of the tab fill, and
        // the control path is built under PagePath; the false argument is the one marked grow.
        CmdFillTab t = new CmdFillTab(VContext.SourceID,
                                      (string)keys[0],
                                      PagePath + "/UtilAcctDMAddr.ascx",
                                      false, //grow
                                      "");
       
        // The command is added first. If AddCommand fails, the preload, the query and the
        // rendering are all skipped, and its failing Result is returned unchanged.
        Result res = Page.AddCommand(t);

        // A default of 1 works with the later check addrKey > 1. When no second key is passed, no
        // balance query runs and only the tab with its empty control is produced.
        int addrKey = 1;
        // The component is used only to reach UserInfo.UsersDefaultProvider for ExecSQL. It is
        // created on every call, including calls that end up running no query.
        Welririx.Property.IAddress oAddr = (Welririx.Property.IAddress)NewComponent("Welririx.Property.Address", CurrentUser);

        // Preloading runs only after a successful AddCommand, and its Result replaces the earlier
        // one. The query and the FindControl lookup below run only if this step succeeded too.
        if (res.IsSuccess)
            res = t.PreloadChildControls();

        // Any elements after keys[1] are ignored.
        if (keys.Length > 1)
            {
            // This is an unboxing cast, so keys[1] must be a boxed int. A boxed long, a string
            // such as "42" or null throws here rather than producing a failed Result.
            addrKey = (int)keys[1];
            }

        // Worked cases: keys {"tab", 42} set addrKey to 42 and run the query. Keys {"tab"} or
        // {"tab", 1} leave addrKey at 1 and skip it, as does any zero or negative key.
        if (res.IsSuccess && addrKey > 1)
            {
            // The key is an int, so it enters the statement as plain digits; for key 42 the text
            // ends with ADDRKEY=42. The column names selected here must match the names
            // MakeHTMLReportAddr looks up, because that method finds each value by name.
            string strSQL = "SELECT CURRENTBAL,DELINQBAL,PENALTYBAL,ADJUSTBAL,OVERPAYBAL,DEPOSITBAL,ACTIVETOT,DEPPAIDBAL,INTPAIDBAL,DEPOSITTOT,DISPUTEBAL,VARIANCEBAL,ARRANGEBAL,COLLECTBAL,LIENBAL,BANKRUPTBAL,PENDINGTOT,AGING1,AGING2,AGING3,AGING4,AGING5,AGINGTOT,ACCTBAL FROM WELRIRIX.ADDRBLNG WHERE ACCTTYPE='UTIL' AND ADDRKEY=" + addrKey;
            DataSet ds;
            SubProcessBox subPBox = null;

            string tmpHTML;            
            
            // The query's Result replaces res. A failed query is therefore what the caller
            // receives, and no HTML is written into the box.
            res = DataServices.ExecSQL(oAddr.UserInfo.UsersDefaultProvider, strSQL, null, out ds);

            if (res.IsSuccess)
                {
                // The report shows only the first row of the first table. It returns an empty
                // string when there is no DataSet or no matching row.
                tmpHTML = MakeHTMLReportAddr(ds);
                // An empty report is replaced by a plain message, so the box still shows text when
                // the address has no utility-account row.
                if (tmpHTML.Length == 0)
                    tmpHTML = "There is no Account information for this address.";

                // "spbDMUtilAddr" matches the SubProcessBox field declared in the UtilAcctDMAddr
                // user control that was loaded into the tab above. The lookup is reached only
                // after the preload succeeded.
                subPBox = (SubProcessBox)FindControl("spbDMUtilAddr");
                // If no control with that ID is found, the HTML is dropped without an error and
                // res stays successful. The markup is wrapped in BODY tags before it is assigned
                // to Inner.
                if (subPBox != null)
                    subPBox.Inner = "<BODY>" + tmpHTML + "</BODY>";
           
                }

            }

        // res holds the outcome of whichever of AddCommand, PreloadChildControls or ExecSQL ran
        // last. Building the HTML and filling the box never change it.
        return res;
        }

    /// <summary>
    /// This is the Contact Utility Accounts page event from the Utilities-Contact-Billing menu.
    /// </summary>
    /// <param name="keys"></param>
    /// <returns></returns>
    [MFunction(
      Name = "Contact Utility Accounts",
      Description = "Contact - Utility Accounts - Functions",
      Parameters = "Addr Key")]
    public Result DMTabUtilAcctContact(params object[] keys)
        {
        // Same flow as DMTabUtilAcctAddr. This one loads UtilAcctDMContact.ascx, and keys[0] must
        // again be a string or null.
        CmdFillTab t = new CmdFillTab(VContext.SourceID,
                                      (string)keys[0],
                                      PagePath + "/UtilAcctDMContact.ascx",
                                      false, //grow
                                      "");
       
        // As in the address function, a failed AddCommand ends the call here, and its Result is
        // returned without a preload or query.
        Result res = Page.AddCommand(t);

        // Although the variable is named addrKey, the second key is matched against CONTACTKEY in
        // the query below. The same default of 1 and the same addrKey > 1 check apply, so a
        // missing, zero or negative key skips the query.
        int addrKey = 1;
        // Used only for its user's default data provider, even though the query here filters by
        // contact.
        Welririx.Property.IAddress oAddr = (Welririx.Property.IAddress)NewComponent("Welririx.Property.Address", CurrentUser);

        if (res.IsSuccess)
            res = t.PreloadChildControls();

        if (keys.Length > 1)
            {
            // Same unboxing rule: keys[1] must be a boxed int, or the cast throws.
            addrKey = (int)keys[1];
            }

        if (res.IsSuccess && addrKey > 1)
            {
            // Selects the same columns and ACCTTYPE filter as the address query, with CONTACTKEY
            // in place of ADDRKEY; for key 7 the statement ends with CONTACTKEY=7. The report
            // method looks these columns up by name, so the two lists must stay in step.
            string strSQL = "SELECT CURRENTBAL,DELINQBAL,PENALTYBAL,ADJUSTBAL,OVERPAYBAL,DEPOSITBAL,ACTIVETOT,DEPPAIDBAL,INTPAIDBAL,DEPOSITTOT,DISPUTEBAL,VARIANCEBAL,ARRANGEBAL,COLLECTBAL,LIENBAL,BANKRUPTBAL,PENDINGTOT,AGING1,AGING2,AGING3,AGING4,AGING5,AGINGTOT,ACCTBAL FROM WELRIRIX.ADDRBLNG WHERE ACCTTYPE='UTIL' AND CONTACTKEY=" + addrKey;
            DataSet ds;
            SubProcessBox subPBox = null;

            string tmpHTML;            
            
            // A failed query becomes the returned Result, and the box is left unfilled.
            res = DataServices.ExecSQL(oAddr.UserInfo.UsersDefaultProvider, strSQL, null, out ds);

            if (res.IsSuccess)
                {
                // MakeHTMLReportContact builds the same layout as the address report but with a
                // table width of 600 instead of 650.
                tmpHTML = MakeHTMLReportContact(ds);
                // The fallback message differs from the address version only in naming a contact.
                if (tmpHTML.Length == 0)
                    tmpHTML = "There is no Account Information for this contact.";

                // "spbDMUtilContact" matches the SubProcessBox field declared in the
                // UtilAcctDMContact user control. If it is not found, the HTML is dropped
                // silently.
                subPBox = (SubProcessBox)FindControl("spbDMUtilContact");
                if (subPBox != null)
                    subPBox.Inner = "<BODY>" + tmpHTML + "</BODY>";
           
                }

            }

        // As in the address function, the returned Result reflects the last of AddCommand, preload
        // or query that ran.
        return res;
        }

    #region Make Html Report from DataSet row
    /// <summary>
    /// MakeHTMLReport.
    /// </summary>
    /// <param name="ds"></param>
    /// <returns></returns>
    private string MakeHTMLReportAddr(DataSet ds)
        {        
        // Turns a balance query result into the address summary table. A null DataSet or a table
        // without rows yields an empty string, which the caller replaces with its no-information
        // message.
        DataTable table = null;
        string tmpHTML = "";

        // Only the first table is read. A non-null DataSet with no tables makes Tables[0] throw
        // instead of returning an empty string.
        if (ds != null)
            table = ds.Tables[0];

                
        // Rows beyond the first are ignored, so if the key matches several rows only one is shown.
        // Each value is printed with {0:c}, the currency format of the current culture; for
        // example, 1234.5 shows as $1,234.50 under en-US.
        if (table != null && table.Rows.Count > 0)
            {      
            // Lays out four label/value column pairs headed Active, Pending, Deposit and Aging.
            // Active shows CURRENTBAL, DELINQBAL, PENALTYBAL, ADJUSTBAL, OVERPAYBAL and
            // DEPOSITBAL; Pending shows DISPUTEBAL, VARIANCEBAL, ARRANGEBAL, COLLECTBAL and
            // LIENBAL; Deposit shows DEPPAIDBAL and INTPAIDBAL; Aging shows AGING1 to AGING5
            // labelled Current, 30, 60, 90 and 120+. A Total row shows ACTIVETOT, PENDINGTOT,
            // DEPOSITTOT and AGINGTOT, and a final row shows ACCTBAL. No sums are computed here:
            // every total is read straight from the row.
            tmpHTML = 
                @" <style>TD { font-size:8pt; } .USATitle { color:#8192b3; font-weight:bold;} .USALabel { color:#8192b3;}</style>
                     <TABLE id='Table1' height='150' class='edit' style='padding-top:1px; padding-bottom:1px;' cellSpacing='0' cellPadding='0' width='650' border='0'>
                     <TR>
                           <TD class='USATitle'>Active</TD>
                           <TD></TD>
                           <TD class='USATitle'>Pending</TD>
                           <TD></TD>
                           <TD class='USATitle'>Deposit</TD>
                           <TD></TD>
                           <TD class='USATitle'>Aging</TD>
                           <TD></TD>
                     </TR>

                     <TR>

                           <TD class='USALabel'>Current</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("CURRENTBAL"))) + @"</TD>
                           <TD class='USALabel'>Dispute</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("DISPUTEBAL"))) + @"</TD>
                           <TD class='USALabel'>Paid</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("DEPPAIDBAL"))) + @"</TD>
                           <TD class='USALabel'>Current</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("AGING1"))) + @"</TD>
                     </TR>

                     <TR>
                           <TD class='USALabel'>Past Due</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("DELINQBAL"))) + @"</TD>
                           <TD class='USALabel'>Variance</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("VARIANCEBAL"))) + @"</TD>
                           <TD class='USALabel'>Interest</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("INTPAIDBAL"))) + @"</TD>
                           <TD class='USALabel'>30</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("AGING2"))) + @"</TD>
                     </TR>

                     <TR>

                           <TD class='USALabel'>Penalty</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("PENALTYBAL"))) + @"</TD>
                           <TD class='USALabel'>Arrangement</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("ARRANGEBAL"))) + @"</TD>
                           <TD></TD>
                           <TD></TD>
                           <TD class='USALabel'>60</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("AGING3"))) + @"</TD>
                     </TR>

                     <TR>
                           <TD class='USALabel'>Adjustment</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("ADJUSTBAL"))) + @"</TD>
                           <TD class='USALabel'>Collection</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("COLLECTBAL"))) + @"</TD>
                           <TD></TD>
                           <TD></TD>
                           <TD class='USALabel'>90</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("AGING4"))) + @"</TD>
                     </TR>

                     <TR>
                           <TD class='USALabel'>Overpayment</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("OVERPAYBAL"))) + @"</TD>
                           <TD class='USALabel'>Lien</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("LIENBAL"))) + @"</TD>
                           <TD></TD>
                           <TD></TD>
                           <TD class='USALabel'>120+</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("AGING5"))) + @"</TD>

                     </TR>

                     <TR>
                           <TD class='USALabel'>Deposit</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("DEPOSITBAL"))) + @"</TD>
                           <TD></TD>
                           <TD align='right'></TD>
                           <TD></TD>
                           <TD align='right'></TD>
                           <TD></TD>
                           <TD></TD>
                     </TR>

                     <TR>
                           <TD class='USATitle'>Total</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("ACTIVETOT"))) + @"</TD>
                           <TD class='USATitle'>Total</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("PENDINGTOT"))) + @"</TD>
                           <TD class='USATitle'>Total</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("DEPOSITTOT"))) + @"</TD>
                           <TD class='USATitle'>Total</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("AGINGTOT"))) + @"</TD>
                     </TR>

                     <TR height='10px'>
                           <TD height='10px'></TD>
                     </TR>

                     <TR>
                           <TD class='USATitle'>Total</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("ACCTBAL"))) + @"</TD>
                           <TD></TD>
                           <TD></TD>
                           <TD></TD>
                           <TD></TD>
                           <TD></TD>
                           <TD></TD>
                     </TR>
               </TABLE>";
            }
        // Returns either the complete markup or an empty string. The caller tests Length == 0 on
        // this value to choose its fallback message.
        return tmpHTML;
        }
    /// <summary>
    /// MakeHTMLReport.
    /// </summary>
    /// <param name="ds"></param>
    /// <returns></returns>
    private string MakeHTMLReportContact(DataSet ds)
        {
        // Mirrors MakeHTMLReportAddr except for the table width, 600 here against 650 there.
        // Keeping the two reports alike means any change to columns, labels or styles has to be
        // made in both methods.
        DataTable table = null;
        // Stays empty unless a row is found, which lets DMTabUtilAcctContact show its
        // no-information message.
        string tmpHTML = "";

        // Only the first table is read, and a DataSet with no tables makes Tables[0] throw.
        if (ds != null)
            table = ds.Tables[0];


        // Only the first row is rendered. A contact key that matches several rows still shows a
        // single row's balances.
        if (table != null && table.Rows.Count > 0)
            {
            // Each value is located with Columns.IndexOf by name, so the order of columns in the
            // SELECT does not matter. A column missing from the result makes IndexOf return -1,
            // and ItemArray.GetValue(-1) then throws IndexOutOfRangeException.
            tmpHTML =
                @" <style>TD { font-size:8pt; } .USATitle { color:#8192b3; font-weight:bold;} .USALabel { color:#8192b3;}</style>
                     <TABLE id='Table1' height='150' class='edit' style='padding-top:1px; padding-bottom:1px;' cellSpacing='0' cellPadding='0' width='600' border='0'>
                     <TR>
                           <TD class='USATitle'>Active</TD>
                           <TD></TD>
                           <TD class='USATitle'>Pending</TD>
                           <TD></TD>
                           <TD class='USATitle'>Deposit</TD>
                           <TD></TD>
                           <TD class='USATitle'>Aging</TD>
                           <TD></TD>
                     </TR>

                     <TR>

                           <TD class='USALabel'>Current</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("CURRENTBAL"))) + @"</TD>
                           <TD class='USALabel'>Dispute</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("DISPUTEBAL"))) + @"</TD>
                           <TD class='USALabel'>Paid</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("DEPPAIDBAL"))) + @"</TD>
                           <TD class='USALabel'>Current</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("AGING1"))) + @"</TD>
                     </TR>

                     <TR>
                           <TD class='USALabel'>Past Due</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("DELINQBAL"))) + @"</TD>
                           <TD class='USALabel'>Variance</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("VARIANCEBAL"))) + @"</TD>
                           <TD class='USALabel'>Interest</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("INTPAIDBAL"))) + @"</TD>
                           <TD class='USALabel'>30</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("AGING2"))) + @"</TD>
                     </TR>

                     <TR>

                           <TD class='USALabel'>Penalty</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("PENALTYBAL"))) + @"</TD>
                           <TD class='USALabel'>Arrangement</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("ARRANGEBAL"))) + @"</TD>
                           <TD></TD>
                           <TD></TD>
                           <TD class='USALabel'>60</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("AGING3"))) + @"</TD>
                     </TR>

                     <TR>
                           <TD class='USALabel'>Adjustment</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("ADJUSTBAL"))) + @"</TD>
                           <TD class='USALabel'>Collection</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("COLLECTBAL"))) + @"</TD>
                           <TD></TD>
                           <TD></TD>
                           <TD class='USALabel'>90</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("AGING4"))) + @"</TD>
                     </TR>

                     <TR>
                           <TD class='USALabel'>Overpayment</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("OVERPAYBAL"))) + @"</TD>
                           <TD class='USALabel'>Lien</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("LIENBAL"))) + @"</TD>
                           <TD></TD>
                           <TD></TD>
                           <TD class='USALabel'>120+</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("AGING5"))) + @"</TD>

                     </TR>

                     <TR>
                           <TD class='USALabel'>Deposit</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("DEPOSITBAL"))) + @"</TD>
                           <TD></TD>
                           <TD align='right'></TD>
                           <TD></TD>
                           <TD align='right'></TD>
                           <TD></TD>
                           <TD></TD>
                     </TR>

                     <TR>
                           <TD class='USATitle'>Total</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("ACTIVETOT"))) + @"</TD>
                           <TD class='USATitle'>Total</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("PENDINGTOT"))) + @"</TD>
                           <TD class='USATitle'>Total</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("DEPOSITTOT"))) + @"</TD>
                           <TD class='USATitle'>Total</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("AGINGTOT"))) + @"</TD>
                     </TR>

                     <TR height='10px'>
                           <TD height='10px'></TD>
                     </TR>

                     <TR>
                           <TD class='USATitle'>Total</TD>
                           <TD align='right' style='PADDING-RIGHT: 25px'>" + string.Format("{0:c}", table.Rows[0].ItemArray.GetValue(table.Columns.IndexOf("ACCTBAL"))) + @"</TD>
                           <TD></TD>
                           <TD></TD>
                           <TD></TD>
                           <TD></TD>
                           <TD></TD>
                           <TD></TD>
                     </TR>
               </TABLE>";
            }
        // The returned string is wrapped in BODY tags by DMTabUtilAcctContact and becomes the
        // Inner content of the spbDMUtilContact box.
        return tmpHTML;
        }
    #endregion
    }
}
