/*
 * Shows the budget billing plan history for one account in a modal window. SetDefaultValues
 * registers an account and a budget billing plan collection in CompList. InitView loads both for
 * the given key, sorts the plans and opens the page, which reads them back under the same IDs.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
    public class BudgetBillingHistoryApplet : ChildVisualApplet
    {
        private const string ProductFamily = "Billing";
        private const string BudgetBillingPlanCollectionMoniker = "Welririx.Billing.BudgetBillingPlanCollection";
        private const string BudgetBillingPlanCollection = "BudgetBillingPlanCollection";
        private const string AccountMoniker = "Welririx.Billing.Account";
        private const string Account = "Account";

        protected override string PageUrl
        {
            get { return PagePath + "/BudgetBillingHistory.aspx"; }
        }
        public BudgetBillingHistoryApplet()
        {
        }
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }
        /// <summary>
        /// Every load step runs even after an earlier one fails, because each result is added
        /// rather than checked. The window opens only if all of them succeeded; otherwise a
        /// FAILEDOperation error is appended. The components are used without a null check, so
        /// SetDefaultValues must have run first.
        /// </summary>
        public Result InitView(int acctKey)
        {
            Result result = Result.Success;
            var acc = CompList.GetById<IAccount>(Account);
            acc.AccountKey = acctKey;
            result += acc.LoadByKey();
            var bbpcoll = CompList.GetById<IBudgetBillingPlanCollection>(BudgetBillingPlanCollection);
            bbpcoll.Account = acctKey;
            result += bbpcoll.Load();
            // Sorts by PlanStartDate descending, so the newest plan comes first.
            result += bbpcoll.SetOrderBy(x => x.PlanStartDate.Desc());
            if (result.IsSuccess)
            {
                result += OpenModalWindow(PageUrl, 780, 636, ServerApplication.Strings.LoadLocalString("Title", this));
            }
            else
            {
                result += new Result(this,ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Object failed to load in InitView.");
            }
            return result;
        }
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            result += base.SetDefaultValues();
            if (result.IsSuccess)
            {
                CompList.Add(NewComponent(BudgetBillingPlanCollectionMoniker, CurrentUser), BudgetBillingPlanCollection);
                CompList.Add(NewComponent(AccountMoniker, CurrentUser), Account);
            }
            return result;
        }
        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            result += base.InitialLoad();
            return result;
        }
        /// <summary>
        /// Codes for results raised by this applet; InitView uses FAILEDOperation.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NULLComponentInCompList = 0;
            public const long FAILEDOperation = 1;
        }

    }
}
