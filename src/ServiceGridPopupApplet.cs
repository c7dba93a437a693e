using System;
using System.Linq.Expressions;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Exceptions;
using Welririx.AssetManagement;
using Welririx.AssetManagement.Water;
using Welririx.AssetManagement.Sewer;
using Welririx.AssetManagement.Storm;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for ServiceGridPopupApplet.
	/// </summary>
	public class ServiceGridPopupApplet : Welririx.UI.Web.ChildVisualApplet
	{
        		private const string m_sProductFamily = "Billing";

		private const string m_ServiceCollectionMoniker = "Welririx.Billing.AccountServiceCollection";
		private const string m_ServiceCollection = "AccountServiceCollection";
		private const string m_ServiceMoniker = "Welririx.Billing.AccountService";
		private const string m_Service = "AccountService";
		private const string m_AccountMoniker = "Welririx.Billing.Account";
		private const string m_Account = "Account";
		/// <summary>
		/// This is both the text shown in the meter column and the marker checked on click. A
		/// service with more than one latest meter shows this value, and clicking it opens the
		/// multiple-meter pop-up.
		/// </summary>
		private const string m_ServiceMeter_Multiple = "Multiple";

		#region Yet-to-refactor
		#region defines
		#endregion
        /// <summary>
        /// 
        /// </summary>
        protected override string PageUrl
        {
            get
            {
                return base.PagePath + "/ServiceGridPopup.aspx";
            }
        }
		#endregion
		#region	Constructors
		/// <summary>
		/// 
		/// </summary>
		public ServiceGridPopupApplet() { }
		#endregion // Constructors

		#region Finalizers
		#endregion // Finalizers
        
		#region Private Methods
		#endregion

		#region Protected methods

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Loads the account and its services, fills in each service's meter display, and opens a
		/// window 1000 wide by 636 high. The service load runs even if the account load failed,
		/// because the filter uses the raw key.
		/// </summary>
		public Result InitView(int iAcctKey)
		{
            Result l_Result;
            IAccountServiceCollection l_oServices;
            IAccount l_oAccount;

			l_Result = Result.Success;

			l_oServices = this.CompList.GetByID(m_ServiceCollection) as IAccountServiceCollection;
			l_oAccount = this.CompList.GetByID(m_Account) as IAccount;
			l_oAccount.AccountKey = iAcctKey;
			l_Result += l_oAccount.LoadByKey();


            DBOperativeCollection l_WhereClause = new DBOperativeCollection();
            l_WhereClause.Add<IAccountService>(service => service.Account.AccountKey == iAcctKey);
            DBOperativeCollection l_OrderBy = new DBOperativeCollection();
            // Active services, those with a null StopDttm, sort first. The rest follow, newest
            // stop first, and then by newest start. OnCloseAccountServiceInfoviewer repeats this
            // ordering, so change both together.
            l_OrderBy.Add(new IDOpFreeForm(" case when StopDttm is null then 1 else 0 End DESC , StopDttm DESC, StartDttm DESC"));

            l_Result += l_oServices.Load(null, l_WhereClause, l_OrderBy, true, true, MappingScope.ReadOnly);
			
			
			if (l_Result.IsSuccess)
			{	
				l_Result += InitLoad(ref l_oServices);
			}

            if (l_Result.IsSuccess && l_oServices != null)
            {
                // Open popup applet window
                l_Result += this.OpenWindow(PageUrl, 1000, 636);
            }

			return l_Result;
		}
		
		/// <summary>
		/// Sets each service's meter display to one of three things: its single latest meter ID,
		/// "Multiple", or an empty default. Services with no water, sewer or storm asset type get
		/// the default.
		/// </summary>
		public Result InitLoad(ref IAccountServiceCollection oServices)
		{
			Result l_Result;
			
			IAccountService	l_oService;
			l_Result = Result.Success;
			
			string l_strMeterId;
			int    l_iMeterCompKey;	
			
			l_strMeterId    = NullDefault.StringDefault;	
			l_iMeterCompKey = NullDefault.IntDefault;
			
			foreach (IAccountService l_oService_loopVariable in oServices) {
				l_oService = l_oService_loopVariable;
				// This resets the value for every service so an ID from the previous one does not
				// carry over. The comp key is not reset, but only the ID is used here.
				l_strMeterId = NullDefault.StringDefault;

				// The cast assumes LatestServiceMeters matches the asset type. A mismatch throws
				// InvalidCastException.
				switch ((BillableAsset)l_oService.ServiceOptions.AssetType)
				{
					case BillableAsset.WATER:
						GetMeterInfo((IWaterMeterCollection)l_oService.LatestServiceMeters, ref l_strMeterId, ref l_iMeterCompKey);
						break;
					
					case BillableAsset.SEWER:
						GetMeterInfo((ISewerMeterCollection)l_oService.LatestServiceMeters, ref l_strMeterId, ref l_iMeterCompKey);
						break;
					
					case BillableAsset.STORM:
						GetMeterInfo((IStormMeterCollection)l_oService.LatestServiceMeters, ref l_strMeterId, ref l_iMeterCompKey);
						break;
						
					default:
						//No meter-based service
						l_strMeterId = NullDefault.StringDefault;	
						break;
				}
				
				//Code added for the Bug [#2232]
                l_oService.SetMeterIDDisplay(l_strMeterId);
			}
				return l_Result;
		}
        /// <summary>
        /// Also registers one reusable service component. The edit, click and meter handlers reload
        /// it by key each time.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result l_Result = Result.Success;
            l_Result += base.SetDefaultValues();
            if (l_Result.IsSuccess)
            {
                this.CompList.Add(this.NewComponent(m_ServiceCollectionMoniker, this.CurrentUser), m_ServiceCollection);
                this.CompList.Add(this.NewComponent(m_AccountMoniker, this.CurrentUser), m_Account);
                this.CompList.Add(this.NewComponent(m_ServiceMoniker, this.CurrentUser), m_Service);
            }
            return l_Result;
        }

        protected override Result InitialLoad()
        {
            Result l_Result = Result.Success;
            l_Result += base.InitialLoad();

            if (l_Result.IsSuccess)
            {
                l_Result += this.SetViewTabTitle(Welririx.Core.ServerApplication.Strings.LoadLocalString("AccountServices", this));
            }
            else
            {
                l_Result += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Initial Load failed.");
            }
            return l_Result;
        }


		/// <summary>
        /// Opens up a popup window of ManageAccountServices Applet and passes the control to it.
        /// </summary>
        /// <param name="p_iAccountServiceKey"></param>
        /// <returns></returns>
		public Result OnClickPopupAccountServiceApplet(int p_iAccountServiceKey)
		{	
			Result		l_Result;
			IAccountService	l_oAccountService;
			
			l_Result = Result.Success;
			
			l_oAccountService = this.CompList.GetByID(m_Service) as IAccountService;
			
			if (l_oAccountService != null)
			{
				// Set the key
				l_oAccountService.AccountServiceKey = p_iAccountServiceKey;
				// Load this component
				l_Result += l_oAccountService.LoadByKey();
				
				if (l_Result.IsSuccess && l_oAccountService.AccountServiceKey > 1)
				{
					//Added and changed the Eventdelegate to refresh the grid after the accountservice is closed.
					l_Result += CallChildApplet("Welririx.Billing.ManageAccountServicesApplet", new EventDelegate(this.OnCloseAccountServiceInfoviewer), l_oAccountService.AccountServiceKey);
				}
			}
			return l_Result;
		}

		
		/// <summary>
        /// Opens up a popup window of ManageAccountServices Applet and passes the control to it.
        /// </summary>
        /// <returns></returns>
		public Result OnEditServices(object key)
		{
			Result	l_Result;

			l_Result = Result.Success;
			
			IAccountService l_oService = this.CompList.GetByID(m_Service) as IAccountService;

            if (l_oService != null)
            {
                GridState l_GridState = this.GetControlValueContaining("grdServiceLookup") as GridState;
                if (l_GridState != null)
                {
                    // Open the edit page passing in the selected key
                    l_Result += CallChildApplet("Welririx.Billing.ManageAccountServicesApplet", new EventDelegate(this.OnCloseAccountServiceInfoviewer), l_oService.Account.AccountKey, Convert.ToInt32(key));
                }
                else
                {
                    l_Result += new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "GridState component is null in OnEditServices().");
                }
            }
            else
            {
                l_Result += new Result(this, (long)ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "AccountService component is null in OnEditServices().");
            }
			return l_Result;
		}

		
		/// <summary>
		/// Invokes when a click event happens on the child servicelookupinfoviewer applet.
		/// After update/insert in the in the servicelookupinfoviewer applet the control comes back to this applet
		/// and this method is invoked.
		/// </summary>
		/// <param name="p_Objects">
		/// ServiceOption Desc,  start date,  stop date,  estimate type,  pipe size,  tap date,  tap number,  tap spec,  service quantity,
		/// number of useage factor days,  raa number,  raa type,  raa size,  meter id (Button displays the multiple meter child applet),  
		/// tap num in use,   tap use indicator
		/// </param>
		/// <returns>Result Object</returns>
		public Result OnCloseAccountServiceInfoviewer(params object[] p_Objects)
		{
            Result l_Result = Result.Success;
			try
			{
				if (p_Objects != null && p_Objects.Length > 0)
				{
                    // Grab the Grid control
                    GridState l_GridState = this.GetControlValueContaining("grdServiceLookup") as GridState;
                    if (l_GridState != null)
                    {
                        IAccount l_oAccount = this.CompList.GetByID(m_Account) as IAccount;
                        if (l_oAccount != null)
                        {
                            // Now get the service Collection and load it.
                            IAccountServiceCollection l_oServices = this.CompList.GetByID(m_ServiceCollection) as IAccountServiceCollection;
                            // The collection is cleared before reloading so rows are not appended
                            // twice.
                            l_Result += l_oServices.Clear();

                            DBOperativeCollection l_WhereClause = new DBOperativeCollection();
                            l_WhereClause.Add<IAccountService>(service => service.Account.AccountKey == l_oAccount.AccountKey);
                            DBOperativeCollection l_OrderBy = new DBOperativeCollection();
                            l_OrderBy.Add(new IDOpFreeForm(" case when StopDttm is null then 1 else 0 End DESC , StopDttm DESC, StartDttm DESC"));

                            l_Result += l_oServices.Load(null, l_WhereClause, l_OrderBy, true, true, MappingScope.ReadOnly);
                            if (l_Result.IsSuccess)
                            {
                                l_Result += l_GridState.Refresh(true);
                            }
                         }
                        else
                        {
                            l_Result += new Result(this, (long)ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Null object Account in CompList in OnCloseAccountServiceInfoviewer().");
                        }
                    }
                    else
                    {
                        l_Result += new Result(this, (long)ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to find control grdServiceLookup in OnCloseAccountServiceInfoviewer().");
                    }
				}
			}
			catch (WelririxAppException fe)
			{
				l_Result += fe.AsResult;
			}
			catch (Exception fe)
			{
                l_Result += new Result(this, -1, ResultSeverity.Error, fe.Message);
			}
			return l_Result;
		}

		
		/// <summary>
		/// Invokes when a click event happens on the Meter Id Grid.
		/// Invokes the MultipleMeter child applet passing in the account service key or invokes the meter
		/// infoviewer child applet (depending on Service type) passing in the meter key. Handles null meter data as well.
		/// </summary> 
		/// <param name="oMeterID">The correct grid column value will already be passed to this method from the postback event from ebcontrolscollector</param>
		public Result OnClickGridMeterId(object oMeterID)
		{
			Result	l_Result;
			string	l_strMeterId;
			int		l_iMeterCompKey, l_iServiceKey, l_iAssetType;

            l_Result = Welririx.Core.Result.Success;
			

			GridState oDataGrid = (GridState)this.GetControlValue("grdServiceLookup");
			if (oDataGrid!= null)
			{
				l_strMeterId       = Converter.CastToString(oMeterID);
				// The service is taken from the grid's selected row, not from the clicked value.
				// The clicked value is only compared against "Multiple".
				l_iServiceKey      = Converter.CastToInt(oDataGrid.SelectedKey);
				l_iMeterCompKey    = 0;

				IAccountService oService = (IAccountService)this.CompList.GetByID(m_Service);
				oService.AccountServiceKey = l_iServiceKey;
				// The load result is not checked here. A failed load leaves ServiceOptions and the
				// meters as they were.
				oService.LoadByKey();

                if (oService.ServiceOptions != null)
                    l_iAssetType  = (int)oService.ServiceOptions.AssetType;
                else
                {
                    // No service options, so maybe the service type is MISCELLEANOUS
                    l_iAssetType = BaseAsset.NOASSET;

                    // Now check if there is atleast one service item and do a router by its asset type
                    IServiceItemCollection l_oServiceItems = oService.ServiceItems as IServiceItemCollection;
                    if (l_oServiceItems != null && l_oServiceItems.Count > 0)
                    {
                        IServiceItemCalcCollection l_oServiceItemCalcs = l_oServiceItems[0].ServiceItemCalcs as IServiceItemCalcCollection;
                        if (l_oServiceItemCalcs != null && l_oServiceItemCalcs.Count > 0)
                        {
                            ServiceItemCalc l_oServiceItemCalc = l_oServiceItemCalcs[0] as ServiceItemCalc;
                            if (l_oServiceItemCalc != null)
                                l_iAssetType = l_oServiceItemCalc.FeatureCriteriaKey;
                        }
                    }
                }

                switch ((BillableAsset)l_iAssetType)
				{
					case BillableAsset.WATER:	
					{
						if (l_strMeterId == ServiceGridPopupApplet.m_ServiceMeter_Multiple)
						{	
							l_Result += CallChildApplet("Welririx.Billing.MultipleMeterPopupApplet", null, l_iServiceKey);
						}
						else
						{
							GetMeterInfo((IWaterMeterCollection)oService.LatestServiceMeters, ref l_strMeterId, ref l_iMeterCompKey);
							// If the service has no latest meters, the comp key stays 0 and the
							// viewer is opened with 0.
							l_Result += CallChildApplet("Welririx.AssetManagement.Water.WaterMeterInfoViewerApplet", null, l_iMeterCompKey);
						}
					}
						break;

															
					case BillableAsset.SEWER:	
						if (l_strMeterId == ServiceGridPopupApplet.m_ServiceMeter_Multiple)
						{	
							l_Result += CallChildApplet("Welririx.Billing.MultipleMeterPopupApplet", null, l_iServiceKey);
						}
						else
						{
							GetMeterInfo((ISewerMeterCollection)oService.LatestServiceMeters, ref l_strMeterId, ref l_iMeterCompKey);
							l_Result += CallChildApplet("Welririx.AssetManagement.Sewer.SewerMeterInfoViewerApplet", null, l_iMeterCompKey);
						}
						break;

															
					case BillableAsset.STORM:	
						if (l_strMeterId == ServiceGridPopupApplet.m_ServiceMeter_Multiple)
						{	
							l_Result += CallChildApplet("Welririx.Billing.MultipleMeterPopupApplet", null, l_iServiceKey);
						}
						else
						{
							GetMeterInfo((IStormMeterCollection)oService.LatestServiceMeters, ref l_strMeterId, ref l_iMeterCompKey);
							l_Result += CallChildApplet("Welririx.AssetManagement.Storm.StormMeterInfoViewerApplet", null, l_iMeterCompKey);
						}

						break;
				}
			}
			return l_Result;
		}


		
		/// <summary>
		/// Get the meter info from the collection passed.
		/// </summary>
		/// <param name="oMeters">As Collection</param>
		/// <param name="strMeterId">As Reference String</param>
		/// <param name="iMeterCompKey"></param>
		/// <remark>If oMeters contains more than one meter gets ServiceMeter_Multiple
		/// If oMeters contains one meter gets the meterid and meter component key
		/// </remark>
		private void GetMeterInfo (ISewerMeterCollection oMeters, ref string strMeterId, ref int iMeterCompKey)
		{
			if (oMeters == null)
			{	
				strMeterId = "";
				return;
			}
		
			if (oMeters.Count > 0)
			{
				if (oMeters.Count > 1)
				{	
					strMeterId = ServiceGridPopupApplet.m_ServiceMeter_Multiple;
				}
				else
				{
					foreach (ISewerMeter oMeter in oMeters)
					{
						strMeterId = oMeter.ID;
						iMeterCompKey = oMeter.AssetKey;
					}
				}
			}
		}

		/// <summary>
		/// Storm counterpart of the sewer overload, with the same null, zero and many-meter rules.
		/// </summary>
		private void GetMeterInfo (IStormMeterCollection oMeters, ref string strMeterId, ref int iMeterCompKey)
		{
			if (oMeters == null)
			{	
				strMeterId = "";
				return;
			}
		
			if (oMeters.Count > 0)
			{
				if (oMeters.Count > 1)
				{	
					strMeterId = ServiceGridPopupApplet.m_ServiceMeter_Multiple;
				}
				else
				{
					foreach (IStormMeter oMeter in oMeters)
					{
						strMeterId = oMeter.ID;
						iMeterCompKey = oMeter.AssetKey;
					}
				}
			}
		}

		/// <summary>
		/// Get the meter info from the collection passed.
		/// </summary>
		/// <param name="oMeters">As Collection</param>
		/// <param name="strMeterId">As Reference String</param>
		/// <param name="iMeterCompKey"></param>
		/// <remark>If oMeters contains more than one meter gets ServiceMeter_Multiple
		/// If oMeters contains one meter gets the meterid and meter component key
		/// </remark>
		private void GetMeterInfo (IWaterMeterCollection oMeters, ref string strMeterId, ref int iMeterCompKey)
		{
			if (oMeters == null)
			{	
				strMeterId = "";
				return;
			}
		
			if (oMeters.Count > 0)
			{
				if (oMeters.Count > 1)
				{	
					strMeterId = ServiceGridPopupApplet.m_ServiceMeter_Multiple;
				}
				else
				{
					foreach (IWaterMeter oMeter in oMeters)
					{
						strMeterId = oMeter.ID;
						iMeterCompKey = oMeter.AssetKey;
					}
				}
			}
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
            /// <summary>
            /// 
            /// </summary>
            public const long NOTFOUNDControl = 2;
        }
        #endregion		
    }
}
