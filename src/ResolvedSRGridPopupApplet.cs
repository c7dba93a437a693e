using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Exceptions;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.AssetManagement;
using Welririx.CRM;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>
    /// Summary description for ResolvedSRGridPopupApplet.
    /// </summary>
    public class ResolvedSRGridPopupApplet : Welririx.UI.Web.ChildVisualApplet
    {
        private const string m_sProductFamily = "Billing";
        private const string m_ResolvedSRCollectionMoniker = "Welririx.CRM.ServiceRequestCollection";
        private const string m_ResolvedSRCollection = "ServiceRequestCollection";
        private const string m_AccountMoniker = "Welririx.Billing.Account";
        private const string m_Account = "Account";

        #region Yet-To-Be-Refactor

        #region defines

        #endregion

        /// <summary>
        /// 
        /// </summary>
        protected override string PageUrl
        {
            get
            {
                return base.PagePath + "/ResolvedSRGridPopup.aspx";
            }
        }


        #endregion
        #region	Constructors
        /// <summary>
        /// 
        /// </summary>
        public ResolvedSRGridPopupApplet()
        {

        }
        #endregion // Constructors

        #region Finalizers
        #endregion // Finalizers

        #region Private methods
        #endregion

        #region Protected methods

        /// <summary>
        /// 
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            // Just call the base class method
            base.CleanUpStateSettings();
        }


        #endregion
        #region Public methods

        /// <summary>
        /// Loads the resolved service requests for the account and opens the popup window.
        /// </summary>
        /// <returns></returns>
        public Result InitView(int iAcctKey)
        {
            Result l_Result = Result.Success;
            IServiceRequestCollection l_oServiceRequests = this.CompList.GetByID(m_ResolvedSRCollection) as IServiceRequestCollection;
            // This assumes SetDefaultValues has registered the account. A null here throws on the
            // next line.
            IAccount l_oAccount = this.CompList.GetByID(m_Account) as IAccount;
            l_oAccount.AccountKey = iAcctKey;
            l_Result += l_oAccount.LoadByKey(); // load the account based on the account key we were given

            if (l_Result.IsSuccess)
            {
                // Retrieve the historical location assets for this account
                ILocationHistoryCollection l_oLocHistories = (ILocationHistoryCollection)Welririx.Core.ServerApplication.NewComponent("Welririx.AssetManagement.LocationHistoryCollection", this.CurrentUser);
                // If the history collection cannot be created, the result is replaced rather than
                // added to, so earlier entries are dropped and the window is not opened.
                if (l_oLocHistories != null)
                {
                    // Collect the keys for this list
                    System.Collections.ArrayList l_iHistoricalAssetKeys = new System.Collections.ArrayList();
                    // This reads the loaded account's address. It runs only after LoadByKey
                    // succeeded, because an unloaded account may have no address.
                    l_Result += l_oLocHistories.GetHistoricalAssets(l_oAccount.Address.AddressKey);
                    if (l_Result.IsSuccess && l_oLocHistories.Count > 0)
                    {
                        // Fix bug 2564: From the list of historical assets, trim out those assets whose
                        // Assetkey = 1 because they are billing accounts with no location assets attached
                        foreach (ILocationHistory l_oLocHistory in l_oLocHistories)
                        {
                            // Asset key 1 marks billing-only accounts with no location asset.
                            // Leaving them out keeps the In list from matching requests that have
                            // no real asset.
                            if (l_oLocHistory.Asset.AssetKey > 1)
                            {
                                l_iHistoricalAssetKeys.Add(l_oLocHistory.Asset.AssetKey);
                            }
                        }
                    }

                    // Logic in not including joint service requests.
                    // This part of logic which filters SRs based on current address / account association
                    DBOperativeCollection l_AddressAndAccountOp = new DBOperativeCollection();
                    l_AddressAndAccountOp.Add(new IDOperativeByCommonID("CRM", "ServiceRequest.Address", ComparisonOperator.Equals, l_oAccount.Address.AddressKey));
                    // Account = 1 picks requests at this address that are not tied to any specific
                    // account.
                    l_AddressAndAccountOp.Add(new IDOperativeByCommonID("CRM", "ServiceRequest.Account", ComparisonOperator.Equals, 1));

                    DBOperativeCollection l_ExtraNestedOp = new DBOperativeCollection();
                    l_ExtraNestedOp.Add(new IDOperativeByCommonID("CRM", "ServiceRequest.Account", ComparisonOperator.Equals, iAcctKey));
                    // This group is ORed with the direct account match.
                    l_ExtraNestedOp.Add(new IDOpNestCollection(l_AddressAndAccountOp, Concatinator.AND, Concatinator.OR));

                    DBOperativeCollection l_HistoricalAssetOp = new DBOperativeCollection();
                    // An empty In list is never emitted. Without any historical keys, the whole
                    // asset branch is left out of the query.
                    if (l_iHistoricalAssetKeys.Count > 0)
                    {
                        l_HistoricalAssetOp.Add(new IDOperativeByCommonID("CRM", "ServiceRequest.Address", ComparisonOperator.Equals, 1));
                        l_HistoricalAssetOp.Add(new IDOperativeByCommonID("CRM", "ServiceRequest.Account", ComparisonOperator.Equals, 1));
                        l_HistoricalAssetOp.Add(new IDOperativeByCommonID("CRM", "ServiceRequest.Asset", ComparisonOperator.In, l_iHistoricalAssetKeys));
                        l_ExtraNestedOp.Add(new IDOpNestCollection(l_HistoricalAssetOp, Concatinator.AND, Concatinator.OR));
                    }

                    // Return the resolved service requests to view
                    DBOperativeCollection l_FinalCollection = new DBOperativeCollection();
                    // The resolved flag is matched with Like against "Y". The nested group is
                    // ANDed with it, so only resolved requests come back.
                    l_FinalCollection.Add(new IDOperativeByCommonID("CRM", "ServiceRequest.IsResolved", ComparisonOperator.Like, "Y"));
                    l_FinalCollection.Add(new IDOpNestCollection(l_ExtraNestedOp, Concatinator.AND, Concatinator.AND));

                    l_Result += l_oServiceRequests.Load(l_FinalCollection);
                }
                else // Could not create the location history factory
                {
                    l_Result = new Result(ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "oLocHistories object is null in InitView().");
                }
            }
            // If the account fails to load, no request query runs and the window stays closed.
            if (l_Result.IsSuccess && l_oServiceRequests != null)
            {
                l_Result += this.OpenWindow(PageUrl, 800, 636);
            }
            return l_Result;
        }

        /// <summary>
        /// Overridden base method , SetDefaultValues.
        /// </summary>
        /// <returns></returns>
        protected override Result SetDefaultValues()
        {
            Result l_Result = Result.Success;

            l_Result += base.SetDefaultValues();

            if (l_Result.IsSuccess)
            {
                this.CompList.Add(this.NewComponent(m_ResolvedSRCollectionMoniker, this.CurrentUser), m_ResolvedSRCollection);
                this.CompList.Add(this.NewComponent(m_AccountMoniker, this.CurrentUser), m_Account);
            }


            return l_Result;
        }

        /// <summary>
        /// Overridden base method , InitialLoad.
        /// </summary>
        /// <returns></returns>
        protected override Result InitialLoad()
        {
            Result l_Result = Result.Success;

            l_Result += base.InitialLoad();

            if (l_Result.IsSuccess)
            {
                l_Result += this.SetViewTabTitle(Welririx.Core.ServerApplication.Strings.LoadLocalString("ResolvedServiceRequests", this));
            }
            else
            {
                l_Result += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Initial Load failed.");
            }
            return l_Result;
        }

        /// <summary>
        /// This method will invoke the ServiceRequest Info viewer applet based on the Servcic Request Number that has been clicked.
        /// </summary>
        /// <returns>Result Object</returns>
        /// <remarks>When grid's link column in clicked and grid after posting back calls this method which will call the service request viewer applet</remarks>
        public Result OnViewServiceRequest(object p_oServiceRequestNumber)
        {
            // Opens the request viewer for the clicked row. A null value, or any number of 1 or
            // below, does nothing and still returns success.
            Result l_Result = Result.Success;            
            int l_iServiceRequestNumber = NullDefault.IntDefault;
            if(p_oServiceRequestNumber != null)
            {
                l_iServiceRequestNumber = Converter.CastToInt(p_oServiceRequestNumber);
            }
            // If we were actually resting on an SR keyandnumber attribute, proceed to call the viewer.
            if(l_iServiceRequestNumber > 1)
            {
                // The child applet gets the number as its only argument and no close callback, so
                // this grid is not refreshed afterwards.
                this.CallChildApplet("Welririx.CRM.SRInfoViewerChildApplet", null, new object[] { l_iServiceRequestNumber });
                
            }
            return l_Result;
        }
        #endregion

        #region Overrides
        #endregion

        #region Result Codes
        /// <summary>
        /// Enums for result codes for this class
        /// </summary>
        public struct ResultCodesApplet
        {
            /// <summary>
            /// 
            /// </summary>
            public const long NULLComponentInCompList = 0;
            /// <summary>
            /// 
            /// </summary>
            public const long FAILEDOperation = 1;
        }
        #endregion		
    }
}
