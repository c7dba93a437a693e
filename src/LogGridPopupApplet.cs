/*
 * Shows an account's logs in a popup window and lets the user add or edit a log through child
 * applets, reloading the list when a child finishes. InitView loads the account and the logs whose
 * Log.Account matches its key, sorted newest LogFromDate first and then by LogToDate, and opens an
 * 800 by 530 window. OnClickLogAdd and OnClickLogEdit start the add and update applets with
 * OnEditLogOver as the callback. That callback reruns the same filtered load and refreshes the
 * grid's state. The account, log collection and log components come from SetDefaultValues.
 */
using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using WebAppletConstant=Welririx.Core.WebAppletConstant;

namespace Welririx.Billing
{
	public class LogGridPopupApplet: ChildVisualApplet
	{
        private const string m_sProductFamily = "Billing";
        private const string m_LogCollectionMoniker = "Welririx.Billing.LogCollection";
        private const string m_LogCollection = "LogCollection";
        private const string m_AccountMoniker = "Welririx.Billing.Account";
        private const string m_Account = "Account";
        private const string m_LogMoniker = "Welririx.Billing.Log";
        private const string m_Log = "Log";
        /// <summary>
        /// Public state value name, cleared in CleanUpStateSettings.
        /// </summary>
        public const string m_UpdateAction = "UpdateAction";

        protected override string PageUrl
        {
            get
            {
                return this.PagePath + "/LogGridPopup.aspx";
            }
        }

        #region Constructor
        public LogGridPopupApplet() { }
        #endregion

        #region Methods

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(m_UpdateAction);
        }

        /// <summary>
        /// Expects SetDefaultValues to have registered both the account and log collection
        /// components. The filter and sort built here are the same ones OnEditLogOver rebuilds for
        /// a refresh.
        /// </summary>
        public Result InitView(int iAcctKey)
        {
            Result oResult = Result.Success;

            ILogCollection oLogs = CompList.GetByID(m_LogCollection) as ILogCollection;
            IAccount oAccount = CompList.GetByID(m_Account) as IAccount;
            oAccount.AccountKey = iAcctKey;

            oResult += oAccount.LoadByKey();

            DBOperativeCollection p_Operative = new DBOperativeCollection();
            DBOperativeCollection p_OrderBy = new DBOperativeCollection();

			p_Operative.Add(new IDOperativeByCommonID(m_sProductFamily, "Log.Account", ComparisonOperator.Equal,
                (object) oAccount.AccountKey));

            // Sorting is by LogFromDate descending, with LogToDate descending breaking ties.
            p_OrderBy.Add(new IDOperativeByCommonID(m_sProductFamily, "Log.LogFromDate", OrderByDirection.Descending));
            p_OrderBy.Add(new IDOperativeByCommonID(m_sProductFamily, "Log.LogToDate", OrderByDirection.Descending));

            oResult += oLogs.Load(null, p_Operative, p_OrderBy);

            if (oResult.IsSuccess && oLogs != null)
            {
                oResult += OpenWindow(PageUrl, 800, 530);
            }
            else
            {
                oResult += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Object failed to load in InitView.");
            }

            return oResult;
        }

        protected override Result SetDefaultValues()
        {
            Result oResult = Result.Success;

            oResult += base.SetDefaultValues();

            if (oResult.IsSuccess)
            {
                CompList.Add(NewComponent(m_LogCollectionMoniker, CurrentUser), m_LogCollection);
                CompList.Add(NewComponent(m_AccountMoniker, CurrentUser), m_Account);
                CompList.Add(NewComponent(m_LogMoniker, CurrentUser), m_Log);
            }

            return oResult;
        }

        /// <summary>
        /// Runs the base load first and sets the view tab's localized title only after it succeeds;
        /// otherwise a FAILEDOperation error is added.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result oResult = Result.Success;

            oResult += base.InitialLoad();

            if (oResult.IsSuccess)
            {
                oResult += SetViewTabTitle(ServerApplication.Strings.LoadLocalString("AccountLogs", this));
            }
            else
            {
                oResult += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Initial Load failed.");
            }

            return oResult;
        }

        /// <summary>
        /// Passes the account key to the add applet. When the account component is missing, it adds
        /// a NULLComponentInCompList error instead.
        /// </summary>
        public Result OnClickLogAdd()
        {
            Result oResult = Result.Success;

            IAccount oAccount = CompList.GetByID(m_Account) as IAccount;

            if(oAccount != null)
            {
                oResult += CallChildApplet("Welririx.Billing.LogAddApplet", new EventDelegate(OnEditLogOver), new Object[] { oAccount.AccountKey });
            }
            else
            {
                oResult += new Result(this, (long)ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Account component is null in OnClickLogAdd()");
            }

            return oResult;
        }

        /// <summary>
        /// Keys that are not above WebAppletConstant.NewChildKey open nothing and return Success.
        /// </summary>
        public Result OnClickLogEdit(object p_Key)
        {
            Result oResult = Result.Success;

            int iLogKey = Converter.CastToInt(p_Key);

            if(iLogKey > WebAppletConstant.NewChildKey)
            {
                oResult += CallChildApplet("Welririx.Billing.LogUpdateApplet", new EventDelegate(OnEditLogOver), new Object[] { iLogKey });
            }

            return oResult;
        }

        /// <summary>
        /// Callback from the add and update applets. It reloads only when the first argument's text
        /// is Refresh; no argument or any other argument leaves the list as it is.
        /// </summary>
        public Result OnEditLogOver(params Object[] obj)
        {
            Result oResult = Result.Success;

            ILogCollection oLogs = CompList.GetByID(m_LogCollection) as ILogCollection;
            IAccount oAccount = CompList.GetByID(m_Account) as IAccount;

            DBOperativeCollection p_Operative = new DBOperativeCollection();
            DBOperativeCollection p_OrderBy = new DBOperativeCollection();
            if (obj.Length > 0 && obj[0].ToString().Equals("Refresh"))
            {
                p_Operative.Add(new IDOperativeByCommonID(m_sProductFamily, "Log.Account", ComparisonOperator.Equal,
                    (object)oAccount.AccountKey));
                p_OrderBy.Add(new IDOperativeByCommonID(m_sProductFamily, "Log.LogFromDate", OrderByDirection.Descending));
                p_OrderBy.Add(new IDOperativeByCommonID(m_sProductFamily, "Log.LogToDate", OrderByDirection.Descending));
                // Cleared first so the reload starts from an empty collection.
                oLogs.Clear();
                oResult += oLogs.Load(null, p_Operative, p_OrderBy);

                if (oResult.IsSuccess)
                {
                    // The grid state is looked up by a control value containing grdDisplayLogs. If
                    // none is found, the reloaded collection is kept but no grid refresh happens.
                    GridState gridItems = GetControlValueContaining("grdDisplayLogs") as GridState;

                    if (gridItems != null)
                    {
                        oResult += gridItems.Refresh(true);
					}
                }
            }

            return oResult;
        }

        #endregion

        #region Result Codes/Structs

        public struct ResultCodesApplet
        {
            /// <summary>
            /// CompList contains a null component.
            /// </summary>
            public const long NULLComponentInCompList = 0;

            /// <summary>
            /// An operation has failed to complete successfuly (generic error when lack of success is all that matters.
            /// </summary>
            public const long FAILEDOperation = 1;
        }


        #endregion
    }
}
