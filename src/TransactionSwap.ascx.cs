namespace Welririx.Billing
{
	using System;
	using System.Web.UI;
	using Welririx.UI.Web;
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.UI.Web.Controls;

	/// <summary>
	/// Summary description for TransactionSwap.
	/// This display swapped Account Transaction(s) list
	/// </summary>
	public class TransactionSwap : System.Web.UI.UserControl
	{
		/// <summary>
		/// Group area that holds the swapped account transaction list on this control.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea gaTransactions;
		/// <summary>
		/// Template for the link that opens the full list of unapplied credit transactions.
		/// </summary>
		protected Welririx.UI.Web.Controls.TextTemplate ttViewAllUnappliedCreditsTransactionsLink;

        private void Page_Load(object sender, System.EventArgs e)
		{

        }
        #region OnInit(EventArgs e)
		/// <summary>
		/// OnInit
		/// </summary>
		/// <remarks>
		/// Raises Init event
		/// </remarks>
		/// <param name="e">Event arguments</param>
		override protected void OnInit(EventArgs e)
		{
			// Load handlers are wired here, so this must run before base.OnInit raises Init.
			InitializeComponent();

			// Runs after the handlers are attached, so Page_Load is already subscribed when the
			// page lifecycle continues.
			base.OnInit(e);
		}
		#endregion	// OnInit(EventArgs e)
		
		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
