/*
 * Runs a popup that lists one account's trade waste entries. SetDefaultValues registers a trade
 * waste collection and an account component in CompList. InitView loads the account by key, loads
 * the collection for that key, and opens the page only if both loads succeed. Selecting a row
 * passes its trade waste key to ManageAccountTradeWasteInformationApplet.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.Core;
using Welririx.Core.Business;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Property;


namespace Welririx.Billing
{
    public class TradeWasteGridPopupApplet : ChildVisualApplet
    {

        #region Constants
        private const string m_sProductFamily = "Billing";
        private const string m_TradeWasteCollectionMoniker = "Welririx.Billing.AccountTradeWasteCollection";
        private const string m_TradeWasteCollection = "AccountTradeWasteCollection";
        private const string m_AccountMoniker = "Welririx.Billing.Account";
        private const string m_Account = "Account";
        #endregion Constants

        #region Fields

        #endregion Fields

        #region Properties
        #endregion Properties

        #region Construction - Init - Actions
        protected override string PageUrl { get { return base.PagePath + "/TradeWasteGridPopup.aspx"; } }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }

        /// <summary>
        /// Both components must already be in CompList, put there by SetDefaultValues. The results
        /// of both loads are combined, so the window opens at 800 by 402 only if neither load
        /// failed; otherwise a FAILEDOperation error is added.
        /// </summary>
        public Result InitView(int iAcctKey)
        {
            Result l_Result = Result.Success;

            IAccountTradeWasteCollection objTwaCol = this.CompList.GetByID(m_TradeWasteCollection) as IAccountTradeWasteCollection;

            IAccount objAccount = this.CompList.GetByID(m_Account) as IAccount;
            objAccount.AccountKey = iAcctKey;
            l_Result += objAccount.LoadByKey();

            // The collection is scoped by assigning the key itself to its Account member, not the
            // loaded account object.
            objTwaCol.Account = iAcctKey;

            l_Result += objTwaCol.Load();

            if (l_Result.IsSuccess && objTwaCol != null)
            {
                l_Result += OpenWindow(this.PageUrl, 800, 402);
            }
            else
            {
                l_Result += new Result(this, ResultCodesApplet.FAILEDOperation,
                                        ResultSeverity.Error, "Object failed to load in InitView.");
            }

            return l_Result;
        }

        protected override Result SetDefaultValues()
        {
            Result l_Result = Result.Success;

            l_Result += base.SetDefaultValues();
            //Get a AccountWasteCollection and AccountComponent component and add it to the compList
            if (l_Result.IsSuccess)
            {
                // These names match the keys InitView reads back with GetByID.
                this.CompList.Add(this.NewComponent(m_TradeWasteCollectionMoniker, this.CurrentUser), m_TradeWasteCollection);

                this.CompList.Add(this.NewComponent(m_AccountMoniker, this.CurrentUser), m_Account);             
            }
            return l_Result;
        }

        protected override Result InitialLoad()
        {
            Result l_Result = Result.Success;

            l_Result += base.InitialLoad();
            if (l_Result.IsSuccess)
            {
                // The tab title is a fixed English string, not a localized lookup.
                l_Result += this.SetViewTabTitle("Account Trade Waste");
            }
            else
            {
                // Reached when the base load fails; this error is added to the Result that already
                // failed.
                l_Result += new Result(this, ResultCodesApplet.FAILEDOperation,
                                        ResultSeverity.Error, "Initial Load failed.");
            }

            return l_Result;
        }
        #endregion Construction - Init - Actions
        #region Grid Commands
        /// <summary>
        /// Works on the first selected row only. If no grid state is found or nothing is selected,
        /// it returns Success and does nothing. The key cell is found by the internal column ID
        /// "AccountTradeWasteKey". The child applet gets no close delegate, so this applet does not
        /// reload its grid afterwards.
        /// </summary>
        public Result OnSelectAccountTradeWaste()
        {
            Result l_Result = Result.Success;

            GridState l_GSAccountTradeWaste = this.GetControlValueContaining("gdAccountTradeWaste") as GridState;

            if (l_GSAccountTradeWaste != null && l_GSAccountTradeWaste.SelectedRows.Count > 0)
            {
                int l_iAccountTradeWasteKey = l_GSAccountTradeWaste.SelectedRows[0].Cells.GetByInternalColumnID("AccountTradeWasteKey")
                                                                .Value.CastToInt();

                l_Result += this.CallChildApplet(
                                        "Welririx.Billing.ManageAccountTradeWasteInformationApplet", null, l_iAccountTradeWasteKey);
            }

            return l_Result;
        }
        #endregion Grid Commands

        #region Help Methods

        #endregion Help Methods

        public TradeWasteGridPopupApplet()
        {
        }

        #region Structures
        /// <summary>
        /// FAILEDOperation is 1 here, while the struct of the same name in ExpiringSuretyBondApplet
        /// uses 3. A code only has meaning together with the class that raised it.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NULLComponentInCompList = (long)0;
            public const long FAILEDOperation = 1;
        }
        #endregion Structures
    }
}
