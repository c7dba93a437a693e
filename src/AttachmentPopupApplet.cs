using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
    /// <summary>
    /// This applet encapsulates all the business logic required to manage the
    /// AccountAttachment components and the pages that use it.
    /// </summary>
    public class AttachmentPopupApplet : ChildVisualApplet
    {
        #region Member Variables

        private const string m_sProductFamily												= "Billing";

        /// <summary>
		/// AccountAttachmentCollection moniker/lookup name.
		/// </summary>
		private const string m_AccountAttachmentCollectionMoniker							= "Welririx.Billing.AccountAttachmentCollection";
		/// <summary>
		/// Key under which the collection sits in CompList; InitView looks it up by this key, so it
		/// must match the one used in SetDefaultValues.
		/// </summary>
		private const string m_AccountAttachmentCollection									= "AccountAttachmentCollection";

        /// <summary>
		/// Account moniker/lookup name.
		/// </summary>
		private const string m_AccountMoniker												= "Welririx.Billing.Account";
		private const string m_Account														= "Account";

        /// <summary>
		/// AccountAttachment moniker/lookup name.
		/// </summary>
		private const string m_AccountAttachmentMoniker										= "Welririx.Billing.AccountAttachment";
		/// <summary>
		/// Also passed to LoadLocalString in InitialLoad to fetch the tab title.
		/// </summary>
		private const string m_AccountAttachment											= "AccountAttachment";

        /// <summary>
		/// State settings.
		/// </summary>
        public const string m_UpdateAction                                                  = "UpdateAction";
		

		#endregion Member Variables
		#region Properties

		/// <summary>
        /// This property returns the fully qualified name of the popup page.
		/// </summary>
        protected override string PageUrl
		{
			get
			{
                // The page is resolved relative to PagePath, so AttachmentPopup.aspx must sit in
                // the applet's page folder.
                return PagePath + "/AttachmentPopup.aspx";

            }
        }
		#endregion
		#region Constructor and Initializers
        /// <summary>
        /// The constructor for the class.
        /// </summary>
        public AttachmentPopupApplet()
		{}



		#endregion

        #region State Management

        /// <summary>
        /// Clears the state settings of this applet.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            // The base cleanup runs first, then this applet's own key is cleared.
            ClearStateValue(m_UpdateAction);
        }
        #endregion
		#region Applet Interface methods
        /// <summary>
        /// This method starts up the view.
        /// </summary>
        public Result InitView(int iAcctKey)
        {
            
            Result result = Result.Success;
 			// The components come from CompList and are only there once SetDefaultValues has added
 			// them; an empty list makes these casts null.
 			IAccountAttachmentCollection accountAttachmentCollection =
					CompList.GetByID(m_AccountAttachmentCollection)as IAccountAttachmentCollection;  
 			IAccount tmpAccount = 
					CompList.GetByID(m_Account) as IAccount;
			// The key must be set before LoadByKey, which loads the account for it.
			tmpAccount.AccountKey = iAcctKey;
			result += tmpAccount.LoadByKey();
 			// The collection is filtered by account key; LoadByID loads the attachments for it.
 			accountAttachmentCollection.Account = iAcctKey;
			result += accountAttachmentCollection.LoadByID();
            // The null check comes after the collection has already been used, so it only guards
            // the window opening.
            if (result.IsSuccess && accountAttachmentCollection != null)
            {
                // The window is only opened when both loads succeeded; otherwise an error is added
                // to the result.
                result += OpenWindow(PageUrl,850,336);
            }
            else
            {
                result += new Result(this,
                                     (long) ResultCodesApplet.FAILEDOperation,
                                     ResultSeverity.Error,
                                     "Object failed to load in InitView.");
            }

            return result;
        }

    

        /// <summary>
        /// Initializes all the properties on the applet to default values.
        /// </summary>
        /// <returns></returns>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            result += base.SetDefaultValues();

            if (result.IsSuccess)
            {
                // Each component is added under the lookup name that InitView later passes to
                // GetByID.
                CompList.Add(NewComponent(m_AccountAttachmentCollectionMoniker,CurrentUser), m_AccountAttachmentCollection);
                CompList.Add(NewComponent(m_AccountMoniker,CurrentUser), m_Account);
                CompList.Add(NewComponent(m_AccountAttachmentMoniker,CurrentUser), m_AccountAttachment);
            }

           
            return result;
        }

        /// <summary>
        /// Prepares the applet by creating the proper domain objects and sets its initial state
        /// </summary>
        /// <returns></returns>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            result += base.InitialLoad();
            
            if (result.IsSuccess)
            {
                // The tab title is only set when the base load succeeded.
                result += SetViewTabTitle(Welririx.Core.ServerApplication.Strings.LoadLocalString(m_AccountAttachment,this));
            }
            else
            {
                result += new Result(this,
                                     (long) ResultCodesApplet.FAILEDOperation,
                                     ResultSeverity.Error,
                                     "Initial Load failed.");
            }
            

            return result;
        }
        #endregion Life Cycle Methods

        #region ResultCodes

        /// <summary>
        /// This struct contains the published result codes that can be
        /// returned from the methods in this class.
        /// </summary>
        public struct ResultCodesApplet
        {
            /// <summary>
            /// Published codes; callers may compare against them, so keep the values stable.
            /// </summary>
            public const long NULLComponentInCompList   = 0;
            public const long FAILEDOperation           = 1;
        }

        #endregion ResultCodes
    }
}
