/*
 * Adds, updates or deletes the bill type message setup of an account through a modal popup.
 * SetDefaultValues registers the account, setup and message components in CompList under fixed
 * IDs, and each method that touches the setup fetches it by the BillTypeMessagesSetup ID. InitView
 * either loads an existing setup by key or ties a new one to the account, then opens the 450 by
 * 306 modal window. InitialLoad disables Save, and Delete as well for a new setup. A lookup
 * selection, or a message code that loads, re-enables Save. DefaultSaveRule checks the message and
 * then adds or updates the setup; saving or deleting closes the window with a Refresh signal.
 */
using System;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
	/// <summary> <strong>VisualApplet</strong> for the MessagePopupApplet applet.
	/// <para> Adds, updates or deletes a bill message of an account. </para>
	/// </summary>
	/// <remarks>
	/// <para>
	/// This applet is used to add bill message to the account.
	/// It is a <strong>Visual Applet</strong>, which means in addition
	/// to the normal Business/Data logic,  it also controls the <strong>User Interface flow and logic</strong>.
	/// </para>
	/// </remarks>
	public class MessagePopupApplet : ChildVisualApplet
	{
		#region Constants

		const string m_sProductFamily	= "Billing";
		const string m_AccountMoniker           = "Welririx.Billing.Account";
		const string m_BillTypeMessageSetupMoniker              = "Welririx.Billing.BillTypeMessagesSetup";
		const string m_MessageMoniker            = "Welririx.Billing.Messages";
		const string m_Account					= "Account";
		const string m_BillTypeMessageSetup		= "BillTypeMessagesSetup";
		const string m_Message					= "Messages";
		public const string m_UpdateAction			= "UpdateAction";
		public const string m_MessageKey			= "Messagekey";

		#endregion

		#region Applet Event Handlers

		#region Overrides

		protected override string PageUrl
		{
			get
			{
				return this.PagePath + "/MessagePopup.aspx";
			}
		}
		#endregion

		#region Applet Constructor

		public MessagePopupApplet() : base() {}

		#endregion

		#region State Settings

		protected override void CleanUpStateSettings()
		{
			// Custom
			base.CleanUpStateSettings();
			ClearStateValue(m_UpdateAction);
		}
		#endregion

		#region User functions
		/// <summary>
		/// Popup method for the MessagePopupApplet applet
		/// </summary>
		/// <returns>Result Object</returns>
		public Result InitView(int iAccountKey, int iBillTypeMessageKey) 
		{
			Result result = Result.Success;

			//entering new bill message from account object
			IBillTypeMessagesSetup cBillTypeMessage = this.CompList.GetByID(m_BillTypeMessageSetup) as IBillTypeMessagesSetup;
			// The setup comes from CompList, so SetDefaultValues must have run first. A key above
			// 1 loads that setup; any other key leaves it new and only sets its account, and the
			// same key test recurs in InitialLoad, DefaultSaveRule and OnClickDeleteMessage.
			if (iBillTypeMessageKey > 1)
			{
				cBillTypeMessage.BillTypeMessagesSetupKey	= iBillTypeMessageKey;
				result					+= cBillTypeMessage.LoadByKey();
			}
			else
			{
				cBillTypeMessage.Account.AccountKey		= iAccountKey;
			}

			if (result.IsSuccess) 
			{
				result += OpenModalWindow(PageUrl, 450, 306, "Bill Message");
			}
			else 
			{
				result += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Object failed to load in InitView.");
			}

			return result;
		}
	
		#endregion

		#region Welririx Apllet overrides

		protected override Result SetDefaultValues()
		{
			Result result	= Result.Success;

			result	+= base.SetDefaultValues();

			if(result.IsSuccess)
			{
				// These IDs must match the constants passed to CompList.GetByID elsewhere in the
				// applet.
				CompList.Add(this.NewComponent(m_AccountMoniker, CurrentUser), m_Account);
				CompList.Add(this.NewComponent(m_BillTypeMessageSetupMoniker, CurrentUser), m_BillTypeMessageSetup);
				CompList.Add(this.NewComponent(m_MessageMoniker, CurrentUser), m_Message);
			}

			return result;
		} 

		protected override Result InitialLoad() 
		{
			Result result = Result.Success;
      
			// Load applet data
			result += base.InitialLoad();

			if(result.IsSuccess) 
			{
				result += SetViewTabTitle(ServerApplication.Strings.LoadLocalString("AccountMessages", this));

				IBillTypeMessagesSetup cBillTypeSetup	= this.CompList.GetByID(m_BillTypeMessageSetup) as IBillTypeMessagesSetup;
				// A setup with key 1 or below is one that DefaultSaveRule would add rather than
				// update, so Delete is disabled. When the button object is not on the server page,
				// a client command disables it instead.
				if (cBillTypeSetup.BillTypeMessagesSetupKey <= 1)
				{
					Button btnDelete	= FindControl("btnDelete") as Button;
					if (btnDelete != null)
					{
						btnDelete.Enabled		= false;
					}
					else
					{
						result += Page.AddCommand(new CmdSetInternalButtonDisabled("btnDelete", true));
					}
				}

				// Save starts disabled for both new and existing setups.
				Button btn = FindControl("btnSave") as Button;
				if(btn != null) 
				{
					btn.Enabled = false;
				}
				else 
				{
					result += Page.AddCommand(new CmdSetInternalButtonDisabled("btnSave", true));
				}
			}
			else
			{
				result += new Result(this, (long) ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Initial Load failed.");
			}
      
			return result;
		}

		public override Result DefaultSaveRule()
		{
			Result result	= Result.Success;

			// OnChangeEnableSave first reloads the message by code and copies it into the setup,
			// so the check below works on the message that the setup now holds.
			result	+= this.OnChangeEnableSave();

			if (ValidatePageControls())
			{
				IBillTypeMessagesSetup cBillTypeMessageSetup = this.CompList.GetByID(m_BillTypeMessageSetup) as IBillTypeMessagesSetup;
				if (cBillTypeMessageSetup != null)
				{
					IMessages cMessages = ServerApplication.NewComponent(m_MessageMoniker, CurrentUser.UserInfo) as IMessages;
					cMessages.MessagesKey = cBillTypeMessageSetup.Message.MessagesKey;
					result += cMessages.LoadByKey();
					// The message is reloaded by key and its text compared. When the load finds
					// nothing or the texts differ, a validation message is set on ebMessageText
					// and nothing is saved.
					if (result.IsNoDataFound || cMessages.Text != cBillTypeMessageSetup.Message.Text)
					{
						SetValidationMessage("ebMessageText", ServerApplication.Strings.LoadLocalString("InvalidMessage", this));
					}
					else
					{
						// Same key rule as InitView: 1 or below adds a new setup, anything above
						// updates it.
						if (cBillTypeMessageSetup.BillTypeMessagesSetupKey <= 1)
						{
							result	+= cBillTypeMessageSetup.Add();
						}
						else
						{
							result	+= cBillTypeMessageSetup.Update();
						}

						if (result.IsSuccess)
						{
							result	+= Page.AddCommand(new CmdSetInternalButtonDisabled("btnDelete", false));
							result	+= Page.AddCommand(new CmdSetInternalButtonDisabled("btnSave", true));
						}

						if(result.IsSuccess) 
						{
							result += CloseModalView(true, "Refresh");
						}
						// These two result codes are replaced by a success result plus a localized
						// DuplicateRecord or DateMismatch message box.
						if(result.Code == 9141995L)
						{
							result = Result.Success;
							result += DisplayMessage("DuplicateRecord");
						}
						else if (result.Code == 9141994L)
						{
							result = Result.Success;
							result += DisplayMessage("DateMismatch");
						}
					}
				}
			}
			return result;
		}
		#endregion
		#region String constants section

		public struct ResultCodesApplet 
		{
			public const long NULLComponentInCompList = 0;
			public const long FAILEDOperation = 1;
		}
		#endregion
		#region event functions
		/// <summary>
		/// Deletes only a setup whose key is above 1; for a new setup it skips the delete and still
		/// closes the window with Refresh.
		/// </summary>
		public Result OnClickDeleteMessage()
		{
			Result result	= Result.Success;
			IBillTypeMessagesSetup cBillTypeMessageSetup = this.CompList.GetByID(m_BillTypeMessageSetup) as IBillTypeMessagesSetup;
			if (cBillTypeMessageSetup != null && cBillTypeMessageSetup.BillTypeMessagesSetupKey > 1)
			{
				result	+= cBillTypeMessageSetup.Delete();
			}

			if(result.IsSuccess) 
			{
				result += CloseModalView(true, "Refresh");
			}
			return result;
		}

		/// <summary>
		/// Looks up the message by the code now on the setup and copies its text in. If the code
		/// matches nothing, the setup's message key is set to 1 and Save is disabled; otherwise the
		/// loaded message replaces the setup's message and Save is enabled.
		/// </summary>
		public Result OnChangeEnableSave()
		{
			Result result = Result.Success;
			IBillTypeMessagesSetup cBillTypeMessageSetup	= (IBillTypeMessagesSetup) this.CompList.GetByID(m_BillTypeMessageSetup);

			if (cBillTypeMessageSetup != null)
			{
				IMessages cMessages			= ServerApplication.NewComponent<IMessages>();
				

				cMessages.Code				= cBillTypeMessageSetup.Message.Code;
				result						+= cMessages.Load();
				cBillTypeMessageSetup.Message.Text			= cMessages.Text;

				if(result.IsNoDataFound ) 
				{
					cBillTypeMessageSetup.Message.MessagesKey	= 1;
					result				+= Page.AddCommand(new CmdSetInternalButtonDisabled("btnSave", true));
				}
				else
				{
					cBillTypeMessageSetup.Message	= cMessages;
					result				+= Page.AddCommand(new CmdSetInternalButtonDisabled("btnSave", false));
				}
			}

			return result;
		}

		public Result OnMessageSearchPopup()
		{
			Result result	= Result.Success;

			// The lookup's close is routed to OnMessageSearchPopupClosed, which receives the
			// lookup grid state as its first argument.
			result	+= CallChildApplet("Welririx.Billing.MessagesLookupApplet", new Welririx.UI.Web.Events.EventDelegate(OnMessageSearchPopupClosed), "");

			return result;
		}

		public Result OnMessageSearchPopupClosed(params object[] objParam)
		{
			Result result			= Result.Success;
			// Only the first selected row is used. Its Messages.MessagesKey, Messages.Text and
			// Messages.Code cells fill the setup's message, and Save is enabled so the choice can
			// be stored.
			if(objParam != null && objParam.Length > 0) 
			{
				GridState grd = objParam[0] as GridState;
				if(grd.SelectedRows.Count > 0) 
				{
					IBillTypeMessagesSetup cBillTypeMessageSetup	= (IBillTypeMessagesSetup)CompList.GetByID(m_BillTypeMessageSetup);

					if(cBillTypeMessageSetup != null) 
					{
						cBillTypeMessageSetup.Message.MessagesKey	= Converter.CastToInt(grd.SelectedRows[0].Cells["Messages.MessagesKey"].Value);
						cBillTypeMessageSetup.Message.Text			= Converter.CastToString(grd.SelectedRows[0].Cells["Messages.Text"].Value);
						cBillTypeMessageSetup.Message.Code			= Converter.CastToString(grd.SelectedRows[0].Cells["Messages.Code"].Value);

						result	+= Page.AddCommand(new CmdSetInternalButtonDisabled("btnSave", false));
					}
					else
					{
						result	+= new Result(this, (long) ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Null component in OnMessageSearchPopupClosed().");
					}
				}                           
			}

			return result;
		}
		#endregion
		#region private functions

		/// <summary>
		/// Loads the localized text for the given resource ID and shows it in a message box titled
		/// Account Message.
		/// </summary>
		private Result DisplayMessage(string p_sMessageID)
		{
			Result result = Result.Success;
            
			string sMessage = ServerApplication.Strings.LoadLocalString(p_sMessageID, this);
			if (result.IsSuccess)
			{
				string sTitle = "Account Message";
				result += VisualApplet.OpenMessageBox(sTitle, sMessage, Page);
			}
			else
			{
				result += new Result(this, (long)ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Unable to read resource file in DisplayMessage().");
			}

			return result;
		}
		#endregion
		#endregion
	}
}
