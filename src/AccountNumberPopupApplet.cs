/*
 * Account number search applet. InitView opens AccountNumberPopup.ascx. When it gets an account
 * number, it also passes filters that match that number and exclude accounts whose Account.Status
 * is "G". Each PerformSearch adds the same status filter again, so later searches leave out those
 * accounts too.
 */
namespace Welririx.Billing {
    using System;
    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;
    using Welririx.Core.Business;
    using Welririx.Core;
    using Welririx.Core.Data;
    using Welririx.Search;

    /// <summary>AccountNumberPopupApplet </summary>
    public class AccountNumberPopupApplet : SearchApplet {

        /// <summary>
        /// Product family passed to every IDOperativeByCommonID filter in this class.
        /// </summary>
        private const string m_ProductFamily = "Billing";
        
        #region PageUrl
        protected override string PageUrl {
            get {
                // Passed to both base InitView overloads.
                return PagePath + "/AccountNumberPopupApplet/AccountNumberPopup.ascx";
            }
        }
        #endregion

        #region AccountNumberPopupApplet
        public AccountNumberPopupApplet() {
            
        }
        #endregion

        #region CleanUpStateSettings
        protected override void CleanUpStateSettings() {
            // Child applets are cancelled before the base cleanup runs.
            CancelChildApplets();
            base.CleanUpStateSettings();
        }
        #endregion
        
        #region InitView
        public Result InitView(string p_sAccountNumber) {
            Result iResult = Result.Success;

            // Null is replaced with NullDefault.StringDefault, so Length can be read on the next
            // check.
            if (p_sAccountNumber == null) {
				p_sAccountNumber = NullDefault.StringDefault;
			}
			if (p_sAccountNumber.Length > 0) {
				DBOperativeCollection oPreOps = new DBOperativeCollection();
				// Contains gives a partial match: "123" matches any account number that holds 123
				// anywhere in it.
				oPreOps.Add(new IDOperativeByCommonID(m_ProductFamily, "Account.Number", ComparisonOperator.Contains, p_sAccountNumber));
				//only get the active and unbilled accounts.
				oPreOps.Add(new IDOperativeByCommonID(m_ProductFamily, "Account.Status", ComparisonOperator.NotEquals, "G"));
                // A non-empty number opens the view with the filters. Otherwise the three-argument
                // overload runs with no filters.
                iResult = InitView(true, true, PageUrl, oPreOps);
			} else
				iResult = InitView(true, false, PageUrl);

            return iResult;
        }
        #endregion

        #region InitialLoad
        protected override Result InitialLoad() {
            Result iResult = Result.Success;

            iResult = base.InitialLoad();
            
            return iResult;
        }
        #endregion

        #region PerformSearch
        public override Result PerformSearch() {            
            Result iResult = Result.Success;
       
            DBOperativeCollection oPreOps  = new DBOperativeCollection();
            //only get the active and unbilled accounts.
            oPreOps.Add(new IDOperativeByCommonID(m_ProductFamily, "Account.Status", ComparisonOperator.NotEquals, "G"));
            // The status filter goes into every search through PerformSearchAddingWhereOps, and
            // its result is added to iResult.
            iResult += base.PerformSearchAddingWhereOps(oPreOps);

            return iResult;
        }
        #endregion


    }
}
