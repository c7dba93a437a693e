/*
 * Runs a small modal popup that sets the penalty exemption on one account. SetDefaultValues adds
 * an account component under the id "Account", and every method looks the account up by that id.
 * InitView loads the account by key and opens the modal page. The save handler updates the account
 * and closes the modal with "Refresh" on success and "Cancel" otherwise.
 */
using System;

using Welririx.Billing;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    public class PenaltyExemptApplet : Welririx.UI.Web.ChildVisualApplet
    {
        private const string m_PAGEURL = @"PenaltyExemptApplet/PenaltyExemptPage.aspx";
        private const string m_SCREENTITLE = @"Set Penalty Exemption";
        /// <summary>
        /// Height and width passed to OpenModalWindow in InitView, together with the title
        /// m_SCREENTITLE.
        /// </summary>
        private const int m_WINDOWHEIGHT = 200;
        private const int m_WINDOWWIDTH = 300;
        private const string m_Moniker_ACCOUNT = @"Welririx.Billing.Account";
        private const string m_CompId_ACCOUNT = @"Account";

        /// <summary>
        /// A wrapper for all possible codes that could be returned by the service operations
        /// </summary>
        public struct ResultCodesApplet
        {
            //messages
            public static long NULLComponent = 0;
            public static long NULLGridState = 1;
            public static long NOTFOUNDControl = 2;
            public static long NULLState = 3;
            public static long SYSTEMException = 4;
        }

        /// <summary>
        /// Gets the page URL
        /// </summary>
        protected override string PageUrl
        {
            // Page opened by InitView, resolved below PagePath.
            get { return PagePath + @"/PenaltyExemptApplet/PenaltyExemptPage.aspx"; }
        }

        /// <summary>
        /// Sets the default values
        /// </summary>
        /// <returns></returns>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            result += base.SetDefaultValues();
            // Added whatever the base result, so the account is present for InitView and
            // OnSavePenaltyExempt.
            CompList.Add(NewComponent(m_Moniker_ACCOUNT), m_CompId_ACCOUNT);
            return result;
        }

        /// <summary>
        /// Cleans up the state settings
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }

        /// <summary>
        /// InitView
        /// </summary>
        public Result InitView(int p_iAccountKey)
        {
            Result result = Result.Success;

            // Keys at or below the null default are rejected before any load. Each failure path
            // assigns a new error result instead of adding to the current one, so a failed
            // LoadByKey is reported only with this fixed message and code.
            if (p_iAccountKey > NullDefault.IntDefault)
            {
                IAccount p_iAccount = (IAccount)CompList.GetByID(m_CompId_ACCOUNT);
                if (p_iAccount != null)
                {
                    p_iAccount.AccountKey = p_iAccountKey;
                    result += p_iAccount.LoadByKey();

                    if (result.IsSuccess)
                    {
                        //display modal window
                        result += OpenModalWindow(PageUrl, m_WINDOWWIDTH, m_WINDOWHEIGHT, m_SCREENTITLE);
                    }
                    else
                    {
                        result = new Result(this, ResultCodesApplet.SYSTEMException, ResultSeverity.Error, "Account Component failed to load in InitView().");
                    }
                }
                else
                {
                    result = new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Account Component was null in InitView().");
                }
            }
            else
            {
                result = new Result(this, ResultCodesApplet.SYSTEMException, ResultSeverity.Error, "Account Key was null in InitView().");
            }
            return result;
        }

        /// <summary>
        /// Initial Load
        /// </summary>
        /// <returns></returns>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            result += base.InitialLoad();

            return result;
        }

        #region Save, Cancel, Close functions
        /// <summary>
        /// This is called when the user clicks on the Save button
        /// </summary>
        public Result OnSavePenaltyExempt()
        {
            Result result = Result.Success;

            // When page validation fails, the method returns success and the modal stays open.
            if (ValidatePageControls())
            {
                IAccount p_iAccount = (IAccount)CompList.GetByID(m_CompId_ACCOUNT);
                if (p_iAccount != null)
                {
                    // A blank or whitespace-only code skips Update, yet the result stays
                    // successful, so the modal still closes with Refresh.
                    if (p_iAccount.PenaltyExemption.Code.Trim().Length > 0)
                    {
                        //update penalty exemption
                        result += p_iAccount.Update();
                    }
                }
                else
                {
                    result = new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Account Component was null in InitView().");
                }

                if (result.IsSuccess)
                {
                    result += CloseModalView(true, "Refresh");
                }
                else
                {
                    result += CloseModalView(true, "Cancel");
                }
            }
            return result;
        }

        /// <summary>
        /// This is called when the user clicks on the Close button
        /// </summary>
        public Result OnClose()
        {
            Result result = Result.Success;
            // Closes with Cancel without saving.
            result += CloseModalView(true, "Cancel");

            return result;
        }
        #endregion
    }
}
