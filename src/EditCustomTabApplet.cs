using System;
using ACM = Welririx.Core.AccessControl;
using BCS = Welririx.Core.Business;
using HCS = Welririx.Core.ServerApplication;
using UI = Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
 	/// <summary>
	/// Server-browser compliant implementation of the EditCustomTabApplet.
	/// Inherits from VisualApplet which provides default
	/// implementation of virtual members.
	/// </summary>
	public class EditCustomTabApplet: Welririx.UI.Web.ChildVisualApplet
	{        
        #region Constants

        /// <summary>
        /// Constant declaring the product family for the component collection.
        /// </summary>
        private const string m_sProductFamily = "Billing";

        /// <summary>
        /// Constant holding the moniker to retrieve a new account to the comp list.
        /// </summary>
        private const string m_AccountMoniker = "Welririx.Billing.Account";

        /// <summary>
        /// Constant holding the component name in the comp list.
        /// </summary>
        private const string m_Account = "ViewAccount";
        /// <summary>
        /// Public name under which the account key is passed.
        /// </summary>
        public const string m_AccountKey = "AccountKey";

        #endregion

        #region Result Codes
        /// <summary>
        /// Result codes specific to this applet.
        /// </summary>
        public struct ResultCodesApplet
        {
            /// <summary>
            /// Applet result codes used in Core.Result. Only FAILEDOperation is raised here.
            /// </summary>
            public const long NULLComponentInCompList = 0;

            public const long FAILEDOperation = 1;

        }
	    #endregion

        #region Laucher

        /// <summary>
        /// Provides the URL that corresponds to this applet's front-end GUI.
        /// </summary>
        protected override string PageUrl
        {
            get
            {
                return PagePath + "/EditCustomTab.aspx";
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public EditCustomTabApplet()
            : base()
        {
        }
        #endregion
        #region View Interface

        #region State Management

        /// <summary>
        /// Cleanup key items before state is unloaded.  Always call
        /// base at the end of your custom logic.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }

        #endregion

        #region Settings Initializers

        /// <summary>
        /// InitView
        /// </summary>
        /// <param name="iAccountKey">Key of the account to edit</param>
        /// <returns>Result of the operation if failed</returns>
        public Welririx.Core.Result InitView(int iAccountKey)
        {
            // Assumes SetDefaultValues has already placed the account in CompList; otherwise
            // account is null here.
            Core.Result res = Core.Result.Success;

            IAccount account = this.CompList.GetByID(m_Account) as IAccount;
            account.AccountKey = iAccountKey;
            // The modal window opens only when the account loads. A failure adds an error result
            // in place of the window.
            res += account.LoadByKey();

            if (res.IsSuccess)
            {
                // open the modal screen
                res += OpenModalWindow(this.PageUrl, 820, 636, "Edit Custom Tab");
            }
            else
                res += new Core.Result(this, ResultCodesApplet.FAILEDOperation, Core.ResultSeverity.Error, "Object failed to load in InitView.");

            return res;
        }

        /// <summary>
        /// Loads the default values prior to loading resource messages
        /// </summary>
        protected override Welririx.Core.Result SetDefaultValues()
        {
            Welririx.Core.Result res = Welririx.Core.Result.Success;

            res += base.SetDefaultValues();
            if (res.IsSuccess)
            {                   
                    // Registers an empty account under m_Account, which InitView and OnClickSave
                    // later fetch.
                    this.CompList.Add(NewComponent(m_AccountMoniker, CurrentUser), m_Account);
            }

            return res;
        }
        /// <summary>
        /// Initializes values after all resources are loaded
        /// </summary>
        protected override Welririx.Core.Result InitialLoad()
        {
            Welririx.Core.Result res = Welririx.Core.Result.Success;

            res += base.InitialLoad();          
           
            AgencyPageExtensionColl allpageextension = null;
            string tabControl = NullDefault.StringDefault;
            // The assignment replaces the result of base.InitialLoad rather than adding to it, so
            // a base failure is lost here.
            res = GetAgencyPageExtension(out allpageextension, out tabControl);
            if (res.IsSuccess && tabControl != NullDefault.StringDefault && allpageextension != null)
            {
                // Extensions are added only when a tab control name and a collection were both
                // returned.
                res = AddPageExtensionCollection(tabControl, allpageextension);
            }
           
                // The custom tab view is swapped in whether or not the extension step succeeded.
                res += SwapView("uccCustomTab", PagePath + "/AccountInformationViewerCustom.ascx");
            return res;
        }


        #endregion

        #region Applet Event Handlers

        public Welririx.Core.Result OnClickSave()
        {
            Core.Result res = Core.Result.Success;
            
            IAccount account = this.CompList.GetByID(m_Account) as IAccount;
            // Marked dirty so Update writes even when no field tracked a change.
            account.SetDirty();
            res += account.Update();
           
            // Closing sends "Refresh" on success so the caller reloads; a failure sends a single
            // space.
            if (res.IsSuccess)
                this.CloseModalView(true, "Refresh");
            else
                this.CloseModalView(true, " ");
            return res;
          
        }

        #endregion

        #region Messages

        /// <summary>
        /// Displays the message to the user.
        /// </summary>
        /// <param name="p_sMessageID"></param>
        private Core.Result DisplayMessage(string p_sMessageID)
        {
            Core.Result res = Core.Result.Success;

            // res is still Success at this point, so the message box branch always runs.
            string sMessage = Core.ServerApplication.Strings.LoadLocalString(p_sMessageID, this);

            if (res.IsSuccess)
            {
                string sTitle = "Bankruptcy Message";

                res += Welririx.UI.Web.VisualApplet.OpenMessageBox(sTitle, sMessage, this.Page);
            }
            else
                res += new Core.Result(this, ResultCodesApplet.FAILEDOperation, Core.ResultSeverity.Error, "Unable to read resource file in DisplayMessage().");


            return res;
        }

        #endregion
        #endregion

    }
}
