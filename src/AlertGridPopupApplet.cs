/*
 * Loads and shows the alerts for one billing account in a popup window. These are the alerts
 * attached to the account itself, plus the identity alerts for every responsible party logged
 * against that account. SetDefaultValues registers the shared components in CompList under fixed
 * IDs, InitView fills them for a given account key and opens the page, and the popup's handlers
 * read them back by the same IDs. Add and edit clicks launch child applets that call back into
 * OnEditAlertOver, which reloads both alert lists and refreshes the two grids.
 */
using System;
using Welririx.Core;
using Welririx.Core.Data;
using System.Web;
using Welririx.UI.Web;
using Welririx.Resources;
using Welririx.License;
using Welririx.UI.Web.Controls;
using Welririx.Core.Business;
using System.Security;
using System.Security.Permissions;
using Welririx.UI.Web.Events;
namespace Welririx.Billing
{
    public class AlertGridPopupApplet : ChildVisualApplet
    {
        /// <summary>
        /// Product family passed to IDOperativeByCommonID when building the account-alert filter.
        /// </summary>
        private const string m_sProductFamily = "Billing";
        
        //Necessary MONIKERS and CompIDs
        private const string m_IdentityAlertCollectionMoniker = "Welririx.Resources.IdentityAlertCollection";
        /// <summary>
        /// Each component has a moniker used to create it and a CompList ID used to find it again;
        /// SetDefaultValues pairs them, and every lookup in this class must use the same ID.
        /// </summary>
        private const string m_IdentityAlertCollection = "IdentityAlertCollection";
        private const string m_ContactIdentityMoniker = "Welririx.Resources.ContactIdentity";
        private const string m_ContactIdentity = "ContactIdentity";
        private const string m_AccountAlertCollectionMoniker = "Welririx.Billing.AccountAlertCollection";
        private const string m_AccountAlertCollection = "AccountAlertCollection";
        private const string m_AccountMoniker = "Welririx.Billing.Account";
        private const string m_Account = "Account";
        
        #region Custom Code
        
        /// <summary>
        /// Popup page address built from PagePath; InitView opens it at 800 by 660.
        /// </summary>
        protected override string PageUrl
        {
            get { return PagePath + "/AlertGridPopup.aspx"; }
        }
        
        #endregion
        
        //Constructor
		public AlertGridPopupApplet()
		{
		}
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
		}
		/// <summary>
		/// Loads the account with key iAcctKey and its alerts, then collects identity alerts for
		/// its responsible parties, and opens the popup only if the accumulated Result is still a
		/// success, so any failed load leaves the window closed.
		/// </summary>
		public Result InitView(int iAcctKey)
		{
			Result result = Result.Success;
			// The as casts yield null when a component is not in CompList under that ID, which the
			// checks below report as errors.
			IAccountAlertCollection accountAlerts = CompList.GetByID(m_AccountAlertCollection) as IAccountAlertCollection;
			IAccount account = CompList.GetByID(m_Account) as IAccount;
			IContactIdentity idenContact = CompList.GetByID(m_ContactIdentity) as IContactIdentity;
			IIdentityAlertCollection idfyAlert = CompList.GetByID(m_IdentityAlertCollection) as IIdentityAlertCollection;
			// The responsible-party log is created fresh for this call and is not kept in
			// CompList, so it is read only here.
			IResponsiblePartyLogCollection responsiblePartyLog = (IResponsiblePartyLogCollection)ServerApplication.NewComponent("Welririx.Billing.ResponsiblePartyLogCollection", CurrentUser);

            if (accountAlerts != null && account != null)
			{
                account.AccountKey = iAcctKey;
                result += account.LoadByKey();
                // Filter matching AccountAlert.Account to the account key, so only this account's
                // alerts load.
                DBOperativeCollection accUnpaidOrders = new DBOperativeCollection();
                accUnpaidOrders.Add(new IDOperativeByCommonID(m_sProductFamily, "AccountAlert.Account", ComparisonOperator.EqualsTo, iAcctKey));
                result += accountAlerts.Load(accUnpaidOrders);
			}
			else
			{
				result += new Result(this, 0, ResultSeverity.Error, "AccountAlertCollection or Account Object is null in InitView.");
			}
            if (result.IsSuccess)
            {
                if (idfyAlert != null && responsiblePartyLog != null)
                {
                    // Uses the key just loaded onto the account; if the log has no entries, the
                    // identity-alert collection is left as it was and no error is added.
                    result += responsiblePartyLog.GetResponsiblePartiesLogForAccount(account.AccountKey);
                    if (responsiblePartyLog.Count > 0)
                    {
                        try
                        {
                            // One scratch collection is reused for every responsible party. For
                            // example, with two log entries it is cleared and loaded twice, once
                            // per identity key, and each alert found is copied into the shared
                            // idfyAlert collection.
                            IIdentityAlertCollection idAlerts = ServerApplication.NewComponent(m_IdentityAlertCollectionMoniker, CurrentUser) as IIdentityAlertCollection;
                            foreach (IResponsiblePartyLog rpLog in responsiblePartyLog)
                            {
                                idAlerts.Clear();
                                idAlerts.Identity = rpLog.Identity.IdentityKey; 
                                idAlerts.Load(true);
                                if (idAlerts.Count > 0)
                                {
                                    foreach (IIdentityAlert idAlert in idAlerts)
                                    {
                                        idfyAlert.Add(idAlert);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Assignment rather than +=, so the exception message replaces
                            // whatever the result held; its Error severity also keeps the window
                            // from opening.
                            result = new Result(this, AlertGridPopupApplet.ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, ex.Message + " Error in InitView()");
                        }
                    }
                }
                else
                {
                    result += new Result(this, 0, ResultSeverity.Error, "IdentityAlertCollection or ResponsiblePartyLogCollection Object is null in InitView().");
                }
            }
			if(result.IsSuccess)
			{
				result += OpenWindow(PageUrl,800,660);
			}
		
		return result;
	    }
	    
	    /// <summary>
	    /// Creates the four shared components for the current user and registers them under the IDs
	    /// the rest of the class looks up; nothing is added if the base setup failed.
	    /// </summary>
	    protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			result += base.SetDefaultValues();
			if(result.IsSuccess)
			{ 
				CompList.Add(NewComponent(m_AccountAlertCollectionMoniker, CurrentUser), m_AccountAlertCollection);
                CompList.Add(NewComponent(m_AccountMoniker, CurrentUser), m_Account);
                CompList.Add(NewComponent(m_IdentityAlertCollectionMoniker, CurrentUser), m_IdentityAlertCollection);
                CompList.Add(NewComponent(m_ContactIdentityMoniker, CurrentUser), m_ContactIdentity);                       
	        }
	        return result;
	    }
	    
	    
		/// <summary>
		/// After the base load, sets the tab title from the localized string keyed AccountAlerts; a
		/// failed base load gets an extra error with code 1 instead.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			
			result += base.InitialLoad();
			if (result.IsSuccess)
			{
				result += SetViewTabTitle(ServerApplication.Strings.LoadLocalString("AccountAlerts", this));
			}
			else
			{
				result += new Result(this, 1, ResultSeverity.Error, "Initial Load failed.");
			}
			return result;
		}




        /// <summary>
        /// Opens the add-alert child applet with the current account's key; OnEditAlertOver runs
        /// when it returns.
        /// </summary>
        public Result OnClickAddAlert()
        {
            Result result = Result.Success;
            IAccount account = CompList.GetByID(m_Account) as IAccount;
            if (account != null)
            {
                result += CallChildApplet("Welririx.Billing.AddAlertApplet", new EventDelegate(OnEditAlertOver), account.AccountKey);
            }
            else
            {
                result += new Result(this, 0, ResultSeverity.Error, "Account component is null in OnClickAddAlert()");
            }

            return result;
        }

        /// <summary>
        /// Opens the account-alert editor for alert key p_Key. The account must still be in
        /// CompList, and a key of zero or less is reported as an error without opening anything.
        /// </summary>
        public Result OnClickEditAccAlert(object p_Key)
        {
            Result result = Result.Success;
            int key = Converter.CastToInt(p_Key);
            IAccount account = CompList.GetByID(m_Account) as IAccount;
            if (account != null)
            {
                if (key > 0)
                {
                    result += CallChildApplet("Welririx.Billing.EditAccountAlertApplet", new EventDelegate(OnEditAlertOver), key);
                }
                else
                {
                    result += new Result(this, 0, ResultSeverity.Error, "Unable to get Alert Key in OnClickEditAccAlert()");
                }
            }
            else
            {
                result += new Result(this, 0, ResultSeverity.Error, "Account component is null in OnClickEditAccAlert()");
            }
            return result;
        }

        public Result OnClickEditIDAlert(object p_Key)
        {
            Result result = Result.Success;
            int key = Converter.CastToInt(p_Key);
            IAccount account = CompList.GetByID(m_Account) as IAccount;
            if (account != null)
            {
                if (key > 0)
                {
                    result += CallChildApplet("Welririx.Billing.EditIdentityAlertApplet", new EventDelegate(OnEditAlertOver), key);
                }
                else
                {
                    result += new Result(this, 0, ResultSeverity.Error, "Unable to get Alert Key in OnClickEditIDAlert()");
                }
            }
            else
            {
                result += new Result(this, 0, ResultSeverity.Error, "Account component is null in OnClickEditIDAlert()");
            }
            return result;
        }

        /// <summary>
        /// Callback shared by the three child applets. It acts only when the first argument's text
        /// is Refresh; with any other argument, or none, it returns success and reloads nothing. On
        /// Refresh it repeats InitView's loading for the account already held, then refreshes both
        /// grids.
        /// </summary>
        public Result OnEditAlertOver(params object[] obj)
        {
            Result result = Result.Success;
            if (obj.Length > 0 && obj[0].ToString().Equals("Refresh"))
            {
                IAccountAlertCollection accountAlerts = CompList.GetByID(m_AccountAlertCollection) as IAccountAlertCollection;
                IAccount account = CompList.GetByID(m_Account) as IAccount;
                IIdentityAlertCollection idfyAlert = CompList.GetByID(m_IdentityAlertCollection) as IIdentityAlertCollection;
                IResponsiblePartyLogCollection responsiblePartyLog = (IResponsiblePartyLogCollection)ServerApplication.NewComponent("Welririx.Billing.ResponsiblePartyLogCollection", CurrentUser);

                if (accountAlerts != null && account != null)
                {
                    DBOperativeCollection accUnpaidOrders = new DBOperativeCollection();
                    // Uses the key InitView stored on the account component, not a parameter.
                    accUnpaidOrders.Add(new IDOperativeByCommonID(m_sProductFamily, "AccountAlert.Account", ComparisonOperator.EqualsTo, account.AccountKey));
                    result += accountAlerts.Load(accUnpaidOrders);
                }
                else
                {
                    result += new Result(this, 0, ResultSeverity.Error, "AccountAlertCollection or Account Object is null in OnEditAlertOver.");
                }
                if (result.IsSuccess)
                {
                    if (idfyAlert != null && responsiblePartyLog != null)
                    {
                        // Cleared before refilling, so a repeated refresh does not duplicate
                        // identity alerts.
                        idfyAlert.Clear();
                        result += responsiblePartyLog.GetResponsiblePartiesLogForAccount(account.AccountKey);
                        if (responsiblePartyLog.Count > 0)
                        {
                            try
                            {
                                IIdentityAlertCollection idAlerts = ServerApplication.NewComponent(m_IdentityAlertCollectionMoniker, CurrentUser) as IIdentityAlertCollection;
                                foreach (IResponsiblePartyLog rpLog in responsiblePartyLog)
                                {
                                    idAlerts.Clear();
                                    idAlerts.Identity = rpLog.Identity.IdentityKey;
                                    idAlerts.Load(true);
                                    if (idAlerts.Count > 0)
                                    {
                                        foreach (IIdentityAlert idAlert in idAlerts)
                                        {
                                            idfyAlert.Add(idAlert);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Replaces the accumulated result with a code 1 error, which also
                                // skips the grid refresh.
                                result = new Result(this, 1, ResultSeverity.Error, ex.Message + " Error in EditAlertOver");
                            }
                        }
                    }
                    else
                    {
                        result += new Result(this, 0, ResultSeverity.Error, "IdentityAlertCollection or ResponsiblePartyLogCollection Object is null in EditAlertOver");
                    }
                }
                if (result.IsSuccess)
                {
                    // Grid states are found by a control name containing these strings. If either
                    // is absent, neither grid is refreshed and no error is added. The
                    // identity-alert grid refreshes only after the account-alert grid succeeds.
                    GridState accAlertAppletGrid = GetControlValueContaining("grdDisplayAlerts") as GridState;
                    GridState idAlertAppletGrid = GetControlValueContaining("gdIdAlerts") as GridState;
                    if (accAlertAppletGrid != null && idAlertAppletGrid != null)
                    {
                        result += accAlertAppletGrid.Refresh(true);
                        if (result.IsSuccess)
                        {
                            result += idAlertAppletGrid.Refresh(true);
                        }
                    }
                }
            }
            return result;
        }
        #region Nested type: ResultCodesApplet
        
        /// <summary>
        /// Result codes: 0 goes with missing components and 1 with failed operations, matching the
        /// literal codes passed elsewhere in this class.
        /// </summary>
        public struct ResultCodesApplet
        {
		    public const long NULLComponentInCompList = 0;
			
			public const long FAILEDOperation = 1;
    		
		}
		
		#endregion
    }
}
