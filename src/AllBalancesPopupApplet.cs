/*
 * Child applet for the all-balances popup. SetDefaultValues registers an Account component and an
 * AgingBlocksSetup component in CompList. InitView fetches both, loads the account by key and the
 * setup by a fixed key, and opens AllBalancesPopup.aspx only after both loads succeed. The two
 * Rule_ methods fill a tab with AccountBalances.ascx or BillTypeBalances.ascx. The bill-type tab
 * also fills its grid with a DataTable built from the account's bills.
 */
namespace Welririx.Billing {
    using System.Data;
    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;
    using Welririx.Core.Business;
    using Welririx.Core;
    using Welririx.UI.Web;

    /// <summary>AllBalancesPopupApplet</summary>
    public class AllBalancesPopupApplet : ChildVisualApplet {
        
        private const string m_sProductFamily = "Billing";

        // Aging Blocks Setup
        private const string m_AgingBlocksSetupMoniker = "Welririx.Billing.AgingBlocksSetup";
        /// <summary>
        /// The CompList ids must match between SetDefaultValues, which adds the components, and
        /// InitView and BillTypeBalancesCalculation, which fetch them.
        /// </summary>
        private const string m_AgingBlocksSetup = "AgingBlocksSetup";
        // Account
        private const string m_AccountMoniker = "Welririx.Billing.Account";
        private const string m_Account = "Account";

        #region ResultCodesApplet
        /// <summary>
        /// NULLComponentInCompList is returned whenever a CompList lookup yields null.
        /// </summary>
        public struct ResultCodesApplet {
            public const long NULLComponentInCompList = 0;
            public const long FAILEDOperation = 1;
        }
        #endregion

        #region PageUrl
        protected override string PageUrl {
            get {
                return PagePath + "/AllBalancesPopup.aspx";
            }
        }
        #endregion

        #region AllBalancesPopupApplet
        public AllBalancesPopupApplet() {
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
			// The "as" casts give null when an id is missing or the component has another type.
			// The check below handles both cases.
			IAgingBlocksSetup oAgingBlockSetup = CompList.GetByID(m_AgingBlocksSetup) as IAgingBlocksSetup;
            IAccount m_oAcct = CompList.GetByID(m_Account) as IAccount;			

			if (m_oAcct != null && oAgingBlockSetup != null) {
				m_oAcct.AccountKey = iAcctKey;
				// Each step runs only while iResult is still a success: first the account load,
				// then the setup load, then the window.
				iResult += m_oAcct.LoadByKey();
				if (iResult.IsSuccess) {
					// The setup is always loaded with key 1000, whatever the account.
					oAgingBlockSetup.AgingBlocksKey = 1000;
					iResult += oAgingBlockSetup.Load();
				}
				if (iResult.IsSuccess) {
                    iResult += OpenWindow(PageUrl, 750, 586);
				}
			} 
			else {
				// If either component is missing, nothing is loaded and no window opens.
				iResult += new Result(this, ResultCodesApplet.NULLComponentInCompList, 
					ResultSeverity.Error,
					"Null component in InitView().");
			}
			return iResult;
        }
        #endregion

        #region SetDefaultValues
        protected override Result SetDefaultValues() {
            Result iResult = Result.Success;

            iResult += base.SetDefaultValues();

            if (iResult.IsSuccess) {
                // Components are created for CurrentUser and added only when the base defaults
                // succeed. InitView depends on both ids being present.
                CompList.Add(NewComponent(m_AgingBlocksSetupMoniker, CurrentUser), 
                    m_AgingBlocksSetup);
                CompList.Add(NewComponent(m_AccountMoniker, CurrentUser), m_Account);
            }

            return iResult;
        }
        #endregion

        #region InitialLoad
        protected override Result InitialLoad() {
            Result iResult = Result.Success;

            iResult += base.InitialLoad();

            return iResult;
        }
        #endregion

        #region Rule_SwapAccountBalances
        public Result Rule_SwapAccountBalances(params object[] keys) {
            Result iResult = Result.Success;
           
            // keys[0] must be a string. An empty keys array or a value of another type throws
            // here.
            iResult = FillTab(VContext.SourceID,(string) keys[0], PagePath + "/AccountBalances.ascx");

            return iResult;
        }
        #endregion

        #region Rule_SwapBillTypeBalances
        public Result Rule_SwapBillTypeBalances(params object[] keys) {
			Result iResult = Result.Success;
            iResult = FillTab(VContext.SourceID,(string) keys[0], PagePath + "/BillTypeBalances.ascx");
			if (iResult.IsSuccess) {
				// The grid id is decorated before the lookup. If the grid is not found, the tab is
				// shown without data and iResult is unchanged.
				Grid grdBillTypeBalances = (Grid) (FindControl(GetDecoratedName("gdBillTypeBalances")));
				if (grdBillTypeBalances != null) {
					DataTable oDataTable = new DataTable();
					// The columns must exist before CalculateBillTypeBalance writes rows into the
					// table.
					CreateDataTableForBillTypeBalances(oDataTable);
					iResult += BillTypeBalancesCalculation(oDataTable);
					if (iResult.IsSuccess) {
						iResult += grdBillTypeBalances.AddData(oDataTable, false);
					}			
				}
			}

            return iResult;
        }
        #endregion

        #region CreateDataTableForBillTypeBalances
        private void CreateDataTableForBillTypeBalances(DataTable p_DataTable) {
			if (p_DataTable != null) { 
				// The gc column names are the ids that the grid columns bind to.
				p_DataTable.Columns.Add(new DataColumn("gcBillType", typeof(string)));
				p_DataTable.Columns.Add(new DataColumn("gcCurrent", typeof(decimal)));
				p_DataTable.Columns.Add(new DataColumn("gcDelinquent", typeof(decimal)));
				p_DataTable.Columns.Add(new DataColumn("gcPenalty", typeof(decimal)));
				p_DataTable.Columns.Add(new DataColumn("gcTotal", typeof(decimal)));
				p_DataTable.Columns.Add(new DataColumn("gcPending", typeof(decimal)));  
				p_DataTable.Columns.Add(new DataColumn("gcGrdBalance", typeof(decimal)));
				p_DataTable.Columns.Add(new DataColumn("gcBillTypeKey", typeof(int)));  
			}
        }
        #endregion

        #region BillTypeBalancesCalculation
        private Result BillTypeBalancesCalculation(DataTable billTypeBalances) { 
            Result iResult = Result.Success;
			// A direct cast throws if the component has another type. Only a missing component
			// reaches the else branch.
			IAccount iActAccount = (IAccount) (CompList.GetByID(m_Account));
			if (iActAccount != null) { 
				// The account key is set on the bill collection before Load, so that only this
				// account's bills are loaded and then summed per bill type into the table passed
				// by ref.
				iActAccount.Bills.Account = iActAccount.AccountKey;
				iResult += iActAccount.Bills.Load();
				iResult += iActAccount.Bills.CalculateBillTypeBalance(ref billTypeBalances);
			} 
			else {
				iResult += new Result(this, ResultCodesApplet.NULLComponentInCompList, 
					ResultSeverity.Error,
					"oAccount component is null is BillTypeBalancesCalculation()");
			}
            return iResult;
        }
        #endregion
    }
}
