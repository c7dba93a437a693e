/*
 * Child applet that lists an account's bills in BillGridPopup.aspx. SetDefaultValues registers a
 * BillCollection and an Account in CompList. InitView loads both by account key and opens the
 * window only when the loads succeed. InitialLoad sets the tab title and fills grdBillLookup from
 * the loaded collection. OnViewBill and OnViewBillType open child applets for a key taken from a
 * grid row.
 */
namespace Welririx.Billing {
    using System;
    using System.Data;
    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;
    using Welririx.Core.Business;
    using Welririx.Core;
    using Welririx.Core.Data;
    using Welririx.UI.Web;

    /// <summary>BillGridPopupApplet </summary>
    public class BillGridPopupApplet : ChildVisualApplet {
        
        private const string m_sProductFamily = "Billing";

        // Bill Collection
        private const string m_BillCollectionMoniker = "Welririx.Billing.BillCollection";
        /// <summary>
        /// These ids link the components added in SetDefaultValues to the lookups in InitView and
        /// SetAccountBillsGrid.
        /// </summary>
        private const string m_BillCollection = "BillCollection";
        // Account
        private const string m_AccountMoniker = "Welririx.Billing.Account";
        private const string m_Account = "Account";

        #region ResultCodesApplet
        /// <summary>
        /// FAILEDOperation is used both when InitView fails and when InitialLoad fails.
        /// </summary>
        public struct ResultCodesApplet {
            public const long NULLComponentInCompList = 0;
            public const long FAILEDOperation = 1;
        }
        #endregion

        #region PageUrl
        protected override string PageUrl {
            get {
                return PagePath + "/BillGridPopup.aspx";
            }
        }
        #endregion

        #region BillGridPopupApplet
        public BillGridPopupApplet() {
        }
        #endregion

        #region CleanUpStateSettings
        protected override void CleanUpStateSettings() {
            base.CleanUpStateSettings();
       }
        #endregion


        #region InitView
		public Result InitView(int iAcctKey) {
            Result iResult = Result.Success;
            IBillCollection m_oBillColl = CompList.GetByID(m_BillCollection) as IBillCollection;
            IAccount m_oAcct = CompList.GetByID(m_Account) as IAccount;

		    // The account is loaded first. The bill collection is then filtered by the same key.
		    // Both results are added to iResult before the check.
		    m_oAcct.AccountKey = iAcctKey;
            iResult += m_oAcct.LoadByKey();
                
		    m_oBillColl.Account = iAcctKey;
            iResult += m_oBillColl.Load();
            
            // With a failed load, no window opens and a FAILEDOperation error is added.
            if ((iResult.IsSuccess) && (m_oBillColl != null)) {
				iResult += OpenWindow(PageUrl, 850, 550);
            } 
            
            else {
                iResult += new Result(this, ResultCodesApplet.FAILEDOperation, 
                    ResultSeverity.Error,
                    "Object failed to load in InitView.");
            }
            return iResult;
        }
        #endregion

        #region SetDefaultValues
        protected override Result SetDefaultValues() {
            Result iResult = Result.Success;

            iResult += base.SetDefaultValues();

            if (iResult.IsSuccess) {
                CompList.Add(NewComponent(m_BillCollectionMoniker, CurrentUser), m_BillCollection);
                CompList.Add(NewComponent(m_AccountMoniker, CurrentUser), m_Account);
            }

            return iResult;
        }
        #endregion
        
        #region InitialLoad
        protected override Result InitialLoad() {
            Result iResult = Result.Success;

            iResult += base.InitialLoad();            

            if (iResult.IsSuccess) {
                // The tab title comes from the localized string "AccountBills".
                iResult += SetViewTabTitle(Strings.LoadLocalString("AccountBills", this));
            } else {
                iResult += new Result(this, ResultCodesApplet.FAILEDOperation, 
                                    ResultSeverity.Error,
                                    "Initial Load failed.");
            }

				
            // The grid is filled even when the base load failed.
            SetAccountBillsGrid();
            
            return iResult;
        }
        #endregion

        #region SetAccountBillsGrid
        public void SetAccountBillsGrid() {
            IBillCollection m_oBillColl = CompList.GetByID(m_BillCollection) as IBillCollection;
            // The grid is looked up by its plain id, without decoration.
            Grid grdBillLookup = (Grid) (FindControl("grdBillLookup"));
            DataTable dt = new DataTable();

            if (dt != null) { 
				// Rows.Add maps the object array by position, so this column order must match the
				// value order in the loop below.
				dt.Columns.Add(new DataColumn("gcBillNo", typeof(string)));
				dt.Columns.Add(new DataColumn("gcBillType", typeof(string)));
				dt.Columns.Add(new DataColumn("gcBillDate", typeof(DateTime)));  
				dt.Columns.Add(new DataColumn("gcDueDate", typeof(DateTime)));  
				dt.Columns.Add(new DataColumn("gcPaidDate", typeof(DateTime)));  
				dt.Columns.Add(new DataColumn("gcPrincipal", typeof(decimal)));
				dt.Columns.Add(new DataColumn("gcPenalty", typeof(decimal)));
				dt.Columns.Add(new DataColumn("gcBillAmount", typeof(decimal)));
				dt.Columns.Add(new DataColumn("gcBillNotes", typeof(string)));  
				dt.Columns.Add(new DataColumn("gcAccountKey", typeof(int)));  
				dt.Columns.Add(new DataColumn("gcBillTypeKey", typeof(int)));  
				dt.Columns.Add(new DataColumn("gcBillKey", typeof(int)));  
			}

			// A null or empty collection leaves the grid with columns and no rows.
			if (m_oBillColl != null && m_oBillColl.Count > 0) {
				foreach (IBill bill in m_oBillColl) {			
					// Decimal amounts are rounded to two places with the default to-even rule. For
					// example, a Penalty of 4.125 plus a PEAdjustment of 1.000 is 5.125, which
					// becomes 5.12.
					dt.Rows.Add(new object []
						{ 
							bill.BillNumber,
							bill.BillType.BillType,
							bill.BillDate,
							bill.DueDate,
							bill.PaidDateTime,
							Math.Round(bill.PrincipalLineItemsAmount, 2 ), 
							Math.Round(bill.Penalty + bill.PEAdjustment, 2),
							Math.Round(bill.BillAmount, 2), 
							bill.BillNote, 
                            bill.Account.AccountKey,
                            bill.BillType.BillTypeKey,
							bill.BillKey
						});
				}
			}
            grdBillLookup.AddData(dt);

            // Sorting is set to descending after the data has been added.
            grdBillLookup.SortAscending = false;
        }

        #endregion
        
        #region Rule_ViewBill
        public Result OnViewBill(object p_oBillKey) {
            Result iResult = Result.Success;

            // A null key stays at NullDefault.IntDefault. The guard below then decides whether a
            // child applet opens.
            int iBillKey = NullDefault.IntDefault;

            if(p_oBillKey != null) {
                iBillKey = Welririx.Core.Converter.CastToInt(p_oBillKey);
            }

            // Only keys above MinimumEntityKeyValue open BillInfoViewer. Any other key does
            // nothing, and Success is still returned.
            if(iBillKey > MinimumEntityKeyValue) {
                CallChildApplet(BillInfoViewerAppletMoniker, null, iBillKey, true);
            }

            return iResult;
        }
        #endregion

        #region Rule_ViewBillType
        public Result OnViewBillType(object p_oBillTypeKey) {
            Result iResult = Result.Success;

            int iBillTypeKey = NullDefault.IntDefault;

            if(p_oBillTypeKey != null) {
                iBillTypeKey = Welririx.Core.Converter.CastToInt(p_oBillTypeKey);
            }

            // Same guard as OnViewBill. A valid bill type key opens the ManageBillType child
            // applet.
            if(iBillTypeKey > MinimumEntityKeyValue) {
                CallChildApplet(ManageBillTypeAppletMoniker, null, iBillTypeKey);
            }

            return iResult;
        }
        #endregion
    }
}
