/*
 * Shows the meter readings of one service for one period in a modal popup opened from the
 * consumption history grid. InitView stores the period name and the service's name as state
 * values, copies the given readings into the collection component registered by SetDefaultValues,
 * and opens the page. InitialLoad later writes the stored names into the page's labels through
 * SetServiceControls, before the base load runs.
 */
using System;
using Welririx.AssetManagement.Water;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;


namespace Welririx.Billing
{
	public class ConsumptionPerPeriodPopupApplet : VisualApplet
	{
		private const string m_sProductFamily = "Billing";

        private const string m_ServiceCollectionMoniker = "Welririx.Billing.AccountServiceCollection";

        private const string m_AccountMoniker = "Welririx.Billing.Account";
        private const string m_Account = "Account";

		/// <summary>
		/// Moniker and CompList ID for the collection that receives the readings passed into
		/// InitView.
		/// </summary>
		private const string m_MeterReadingCollectionMoniker = "Welririx.AssetManagement.Water.MeterReadingCollection";
		private const string m_MeterReadingCollection = "MeterReadingCollection";

		private const string m_METERREADINGCOLLECTIONMoniker = "Welririx.AssetManagement.Water.MeterReadingCollection";

        /// <summary>
        /// State value names for the period and service texts shown in the labels;
        /// CleanUpStateSettings clears both.
        /// </summary>
        private const string m_SVMonth = "SVMonth";

        private const string m_SVService = "SVService";

        protected override string PageUrl
        {
            get
            {
                return this.PagePath + "/ConsumptionPerPeriodPopup.aspx";
            }
        }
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

        #region Constructor

        public ConsumptionPerPeriodPopupApplet() { }
        #endregion

        #region Methods
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(m_SVService);
            ClearStateValue(m_SVMonth);
        }


        /// <summary>
        /// sMonth, iServKey and p_oReadings are the values the history grid passes through
        /// CallChildApplet. The service is loaded by key to get its service name for the label.
        /// That load's Result is not added to oResult, which stays Success here, so the modal
        /// window opens at 475 by 636 on this path.
        /// </summary>
        public Result InitView(string sMonth, int iServKey, IMeterReadingCollection p_oReadings)
        {
            Result oResult = Result.Success;

            this.SaveStateValue(m_SVMonth, sMonth);

            IAccountService oService = CompList.GetByID("AccountService") as IAccountService;
            oService.AccountServiceKey = iServKey;
            oService.LoadByKey();

            this.SaveStateValue(m_SVService, oService.ServiceOptions.ServiceDefinition.Service);

            IMeterReadingCollection oMRC = CompList.GetByID(m_MeterReadingCollection) as IMeterReadingCollection;

            // Copies the caller's readings into this applet's own registered collection.
            oMRC.CopyFrom(p_oReadings);

            if (oResult.IsSuccess)
            {
                oResult += this.OpenModalWindow(PageUrl, 475, 636, ServerApplication.Strings.LoadLocalString("ConsumptionPerServicePerPeriod", this));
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
                CompList.Add(NewComponent(m_MeterReadingCollectionMoniker, CurrentUser), m_MeterReadingCollection);
                // Registers the service component under the ID AccountService, the ID InitView
                // reads it back by.
                CompList.Add(NewComponent("Welririx.Billing.AccountService", CurrentUser), "AccountService" );
            }

            return oResult;
        }

        /// <summary>
        /// The labels are set first, and the base load runs only if that step succeeded.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result oResult = Result.Success;

            oResult += SetServiceControls();

            if ( oResult.IsSuccess )
            {
                oResult += base.InitialLoad();
            }

            return oResult;
        }

        /// <summary>
        /// Reads the two saved texts and prefixes them for the labels. A label not found on the
        /// page is left unchanged, and any exception becomes a FAILEDOperation error.
        /// </summary>
        public Result SetServiceControls()
        {
            Result oResult = Result.Success;

            try
            {
                string month = Converter.CastToString(GetStateValue( m_SVMonth ));

                string service = Converter.CastToString(GetStateValue( m_SVService ));

                Label lblMonth = (Label)FindControl("lblMonth");

                Label lblService = (Label)FindControl("lblService");

                if (lblMonth != null)
                {
                    lblMonth.Text = "Reading Period: " + month;
                }
                if (lblService != null)
                {
                    lblService.Text = "Service: " + service;
                }
            }
            catch
            {
                oResult += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
                    "Updating Controls Failed in SetServiceControls()");
            }

            return oResult;
        }

        #endregion
    }
}
