/*
 * Loads one account and its unvoided payments, then opens the payment grid popup page.
 * SetDefaultValues creates an account component and a payment collection component and stores them
 * in CompList under fixed ids. InitView looks them up again by those same ids, so it relies on
 * SetDefaultValues having run first. InitialLoad sets the tab title. Each step adds its Result
 * with +=, so the caller sees any failure along the way.
 */
using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Exceptions;
using Welririx.AssetManagement.Water;

using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
	public class PaymentGridPopupApplet : Welririx.UI.Web.ChildVisualApplet
	{
        		private const string m_sProductFamily = "Billing";
		/// <summary>
		/// Moniker constants name the component type to create, and the plain-name constants are
		/// the CompList keys shared by SetDefaultValues and InitView.
		/// </summary>
		private const string m_PaymentCollectionMoniker = "Welririx.Billing.PaymentCollection";
		private const string m_PaymentCollection = "PaymentCollection";
		private const string m_AccountMoniker	=	"Welririx.Billing.Account";
		private const string m_Account = "Account";
		
		#region Yet-to-refactor
		#region defines
		#endregion
        protected override string PageUrl
        {
            get
            {
                // Resolved under the base PagePath; InitView passes this URL to OpenWindow.
                return base.PagePath + "/PaymentGridPopup.aspx";
            }
        }
		#endregion
		#region	Constructors
		#endregion

		#region Finalizers
		#endregion
        
		#region Private Methods
		#endregion

		#region Protected methods

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
		}
		#endregion

		#region Public methods

		public Result InitView(int iAcctKey)
		{
            Result l_Result = Result.Success;            

            IPaymentCollection l_oPaymentCollection = this.CompList.GetByID(m_PaymentCollection) as IPaymentCollection;
            IAccount l_oAccount = this.CompList.GetByID(m_Account) as IAccount;
			// The key must be set before LoadByKey so that the load targets the requested account.
			l_oAccount.AccountKey = iAcctKey;
            l_Result += l_oAccount.LoadByKey();
            
            // The same account key filters the payment collection before the unvoided payments are
            // loaded.
            l_oPaymentCollection.Account = iAcctKey;
            l_Result += l_oPaymentCollection.LoadUnVoidedPayments();

            // The window opens only if the account load and the payment load both succeeded;
            // otherwise a FAILEDOperation error is added to the returned Result.
            if (l_Result.IsSuccess && l_oPaymentCollection != null)
            {
                l_Result += this.OpenWindow(PageUrl, 760, 636);
            }
            else
            {
                l_Result += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Object failed to load in InitView.");
            }            
            return l_Result;
		}
        protected override Result SetDefaultValues()
        {
            Result l_Result = Result.Success;
            // Base defaults come first, and the two components are registered only if that call
            // succeeded.
            l_Result += base.SetDefaultValues();
            if (l_Result.IsSuccess)
            {
                this.CompList.Add(this.NewComponent(m_PaymentCollectionMoniker, this.CurrentUser), m_PaymentCollection);
                this.CompList.Add(this.NewComponent(m_AccountMoniker, this.CurrentUser), m_Account);
             }
            return l_Result;
        }

        protected override Result InitialLoad()
        {
            Result l_Result = Result.Success;
            l_Result += base.InitialLoad();

            if (l_Result.IsSuccess)
            {
                // The tab title comes from the localized "Payments" string.
                l_Result += this.SetViewTabTitle(Welririx.Core.ServerApplication.Strings.LoadLocalString("Payments", this));
            }
            else
            {
                l_Result += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Initial Load failed.");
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
                public const long NULLComponentInCompList   = 0;
                /// <summary>
                /// 
                /// </summary>
                public const long FAILEDOperation   = 1;
            }
		#endregion		
	}
}
