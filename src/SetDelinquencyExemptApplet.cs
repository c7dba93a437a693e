/*
 * Drives a modal dialog that marks one account as delinquency-exempt. SetDefaultValues registers
 * an account component in CompList under a fixed id, which InitView and OnClickSave both look up
 * again. InitView loads that account by key and opens the dialog only if a row was found.
 * OnClickSave sets the flag, updates the account and closes the dialog as "Save". If the component
 * is missing, either method returns a warning Result instead of throwing.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;

namespace Welririx.Billing
{
	public class SetDelinquencyExemptApplet : Welririx.UI.Web.ChildVisualApplet
	{
		private const string m_sProductFamily = "Billing"; 
		private const string m_Moniker_Account = "Welririx.Billing.Account";
		private const string m_CompId_Account = "ExemptAccount";

		protected override string PageUrl {
			get { return this.PagePath + "/SetDelinquencyExempt.aspx"; }
		}

		public SetDelinquencyExemptApplet() : base() {}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
		}

		public Result InitView(int iAcctKey)
		{
			Result r = Result.Success;

			IAccount account = (IAccount)CompList.GetByID(m_CompId_Account);
			if (account != null) {
				account.AccountKey = iAcctKey;
				r += ((IComponent)account).LoadByKey();
				// A missing account returns the load result without opening a window, so callers
				// must check IsNoDataFound themselves.
				if (r.IsSuccess && !r.IsNoDataFound) {
					r += base.OpenModalWindow(PageUrl, 400, 286, ServerApplication.Strings.LoadLocalString("SetAccountDelinquencyExempt", this));
				}
			}
			else {
				r += new Result(this, 0, ResultSeverity.Warning, "AccountObject is null in InitView.");
			}

			return r;
		}

		protected override Result SetDefaultValues()
		{
			Result r = Result.Success;
				
			r += base.SetDefaultValues ();
            
			// Load the account components that we are going to use
			if (r.IsSuccess) {
				CompList.Add (NewComponent (m_Moniker_Account, CurrentUser), m_CompId_Account);
			}

			return r;
		}
		
		protected override Result InitialLoad ()
		{
			Result r = Result.Success;
			
			r += base.InitialLoad ();
			
			return r;
		}

		public Result OnClickSave()
		{
			Result r = Result.Success;

			// Failed validation returns Success without saving or closing, leaving the dialog
			// open.
			if (ValidatePageControls()) {
				IAccount account = (IAccount)CompList.GetByID(m_CompId_Account);
				if (account != null) {
					// The flag is only ever set to true here, so this dialog cannot clear an
					// exemption.
					account.IsDelinquencyExempt = true;
					r += ((IComponent)account).Update();

					if (r.IsSuccess) {
						r += this.CloseModalView(true, "Save");
					}
				}
				else {
					r += new Result (this, 0, ResultSeverity.Warning, "Account component is null in OnClickAddAlert()");
				}
			}
			
			return r;
		}

		public Result OnClickClose()
		{
        	Result r = Result.Success;
              
         	// Closes as "Cancel" without updating the account.
         	r += this.CloseModalView(true, "Cancel");
			      
			return r;
		}


		public struct ResultCodesApplet {
			public const long
			    NULLComponentInCompList = 0,
			    FAILEDOperation = 1;
		}
	}
}
