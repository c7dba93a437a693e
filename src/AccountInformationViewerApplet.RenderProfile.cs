/*
 * Builds two read-only sections of an account's review profile screen as ColorGroupArea controls.
 * RenderProfile_Account fills a two-column block of disabled edit boxes from an IAccount, adds an
 * external-accounts grid fed from a DataTable, and adds a review header button when the user has
 * update access. RenderProfile_AccountContact loads the account's contacts through a component
 * created by moniker and asks the contact helper methods to build their group areas in order. Each
 * step is gated on an accumulated Result, so a failure skips the steps after it. Both methods save
 * a false changed flag and the finished area through SaveStateValue before returning it.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
	/// <summary>
	/// This is the main applet class for the InfoViewer Account Information Applet.
	/// </summary>
	public partial class AccountInformationViewerApplet : Welririx.UI.Web.InfoViewerApplet
	{
		/// <summary>
		/// Returns the "gaAccount" area whether or not the steps succeed. A failure only stops
		/// later guarded blocks from adding their controls. It also stores the area and a cleared
		/// changed flag in state. iPage is used only to give the external-accounts grid its page
		/// before data is loaded into it.
		/// </summary>
		private ColorGroupArea RenderProfile_Account(IAccount oAccount, System.Web.UI.Page iPage)
		{
            // Running result for this method. It starts as Success and is combined with the result
            // of each gui or grid call through +=. Every later "if (e.IsSuccess)" block reads it,
            // so one failed call leaves all following boxes and the grid out of the area.
            var e = Result.Success;

            var clrgrp_account = new ColorGroupArea();
            clrgrp_account.ID = "gaAccount";
            clrgrp_account.Title = m_Account;
            clrgrp_account.TitleColor = ColorGroupArea.TitleBarColor.Violet;
            clrgrp_account.FollowsRightEdge = true;
            clrgrp_account.Width = new System.Web.UI.WebControls.Unit(650);
            clrgrp_account.Height = new System.Web.UI.WebControls.Unit(m_TxtTemplate_FullWidth);
            // Names the header button by the same ID as btReviewAccount, which is created at the
            // end only when the user has update access.
            clrgrp_account.HeaderButtonStrings = "btReviewAccount";
            clrgrp_account.HeaderButtonOffset = 1;

		    // DynamicGUI wraps the outer area. Group areas and buttons added through it are placed
		    // under whatever parent was last named with SetParent.
		    var gui = new DynamicGUI(clrgrp_account);

		    /////////////////////////////////////////////////////////////////////////////////
			// Account Information GroupArea
			////////////////////////////////////////////////////////////////////////////////
		    var gaEditBox = new GroupArea();
		    gaEditBox.ID = "gaEditBox";
		    // gaEditBox is the first place where e can turn into a failure. Its result decides
		    // whether any box after Initiated Date is created.
		    e += gui.AddGroupArea(gaEditBox);
            // Makes the edit-box group the current parent. The boxes themselves are still attached
            // directly through gaEditBox.Controls.Add.
            gui.SetParent("gaEditBox");

            // Initiated_Date EditBox
			var ebInitiatedDate				= new EditBox();
			ebInitiatedDate.ID				= "ebInitiatedDate";
			ebInitiatedDate.LabelOffset		= System.Web.UI.WebControls.Unit.Pixel(160);
			ebInitiatedDate.Width			= System.Web.UI.WebControls.Unit.Pixel(268);
			// Every box and the drop-down take their pixel height from numberOfPendingItems, so
			// changing that value changes the height of the whole block at once.
			ebInitiatedDate.Height			= System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
			// The left column sits at Left 10 with Top values stepping by 25: 1, 26, 51, 76, 101,
			// 126, 151, then 176 for the drop-down. Positions are absolute, so leaving a box out
			// keeps the others where they are.
			ebInitiatedDate.Top             = "1";
			ebInitiatedDate.Left			= "10";
			ebInitiatedDate.Bind			= "ViewAccount.InitiatedDateTime";
			ebInitiatedDate.Enabled			= false;
			ebInitiatedDate.LabelBind		= "";
			ebInitiatedDate.LabelText		= "Initiated Date";
			ebInitiatedDate.Moniker			= "Welririx.Billing.Account";
			ebInitiatedDate.HasPopupButton	= true;
			ebInitiatedDate.Visible			= true;
			ebInitiatedDate.FormatType		= EditBox.TextFormats.Date;
			// NullDefault.DateTimeDefault marks "no date". In that case Text is left unset and the
			// box shows empty instead of a placeholder date.
			if (oAccount.InitiatedDateTime != NullDefault.DateTimeDefault)
				ebInitiatedDate.Text		= oAccount.InitiatedDateTime.ToShortDateString();
			// Added before any e check, so Initiated Date is present even when the gaEditBox call
			// failed.
			gaEditBox.Controls.Add(ebInitiatedDate);

			// Billing_Status EditBox
			EditBox ebBillingStatus                         = null;
			if (e.IsSuccess)
			{
				ebBillingStatus                             = new EditBox();
				ebBillingStatus.ID                          = "ebBillingStatus";
				ebBillingStatus.LabelOffset                 = System.Web.UI.WebControls.Unit.Pixel(160);
				ebBillingStatus.Width                       = System.Web.UI.WebControls.Unit.Pixel(300);
				ebBillingStatus.Height                      = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebBillingStatus.Top                         = "26";
				ebBillingStatus.Left                        = "10";
				ebBillingStatus.Bind                        = "ViewAccount.BillingStatus.Code";
				ebBillingStatus.Enabled                     = false;
				ebBillingStatus.LabelBind                   = "";
				ebBillingStatus.LabelText                   = "Billing Status";
				ebBillingStatus.Moniker                     = "Welririx.Billing.Account";
				ebBillingStatus.HasPopupButton              = true;
				ebBillingStatus.Visible                     = true;
				// The code goes into Text and its description into EditAreaTip, so the box shows
				// the code and the tip shows the longer text. The same pattern repeats for every
				// coded lookup below.
				ebBillingStatus.Text                        = oAccount.BillingStatus.Code;
				ebBillingStatus.EditAreaTip                 = oAccount.BillingStatus.Description;
				gaEditBox.Controls.Add(ebBillingStatus);
			}

			// BillingStatus_Date EditBox
			EditBox ebBillingStatusDate = null;
			if (e.IsSuccess)
			{
				ebBillingStatusDate = new EditBox();
				ebBillingStatusDate.ID = "ebBillingStatusDate";
				ebBillingStatusDate.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(160);
				ebBillingStatusDate.Width = System.Web.UI.WebControls.Unit.Pixel(268);
                ebBillingStatusDate.Height = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebBillingStatusDate.Top = "51";
				ebBillingStatusDate.Left = "10";
				ebBillingStatusDate.Bind = "ViewAccount.BillingStatusDateTime";
				ebBillingStatusDate.Enabled = false;
				ebBillingStatusDate.LabelBind = "";
				ebBillingStatusDate.LabelText = "Billing Status Date";
				ebBillingStatusDate.Moniker = "Welririx.Billing.Account";
				ebBillingStatusDate.HasPopupButton = true;
				ebBillingStatusDate.Visible = true;
				ebBillingStatusDate.FormatType = EditBox.TextFormats.Date;
				// Uses the same sentinel check as the initiated date.
				if (oAccount.BillingStatusDateTime != NullDefault.DateTimeDefault)
					ebBillingStatusDate.Text = oAccount.BillingStatusDateTime.ToShortDateString();
				gaEditBox.Controls.Add(ebBillingStatusDate);
			}

			// BillPrint_Exception EditBox
			EditBox ebBillPrintException = null;
			if (e.IsSuccess)
			{
				ebBillPrintException = new EditBox();
				ebBillPrintException.ID = "ebBillPrintException";
				ebBillPrintException.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(160);
				ebBillPrintException.Width = System.Web.UI.WebControls.Unit.Pixel(300);
                ebBillPrintException.Height = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebBillPrintException.Top = "76";
				ebBillPrintException.Left = "10";
				ebBillPrintException.Bind = "ViewAccount.BillPrintException.Code";
				ebBillPrintException.Enabled = false;
				ebBillPrintException.LabelBind = "";
				ebBillPrintException.LabelText = "Bill Print Exception";
				ebBillPrintException.Moniker = "Welririx.Billing.Account";
				ebBillPrintException.HasPopupButton = true;
				ebBillPrintException.Visible = true;
				ebBillPrintException.Text = oAccount.BillPrintException.Code;
				ebBillPrintException.EditAreaTip = oAccount.BillPrintException.Description;
				gaEditBox.Controls.Add(ebBillPrintException);
			}

			// Library_Account_No EditBox
			EditBox ebLibraryAccountNo = null;
			if (e.IsSuccess)
			{
				ebLibraryAccountNo = new EditBox();
				// The variable is named ebLibraryAccountNo but the control ID is
				// "ebLegacyAccountNumber". Any code that looks the box up by ID must use the ID.
				ebLibraryAccountNo.ID = "ebLegacyAccountNumber";
				ebLibraryAccountNo.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(160);
				ebLibraryAccountNo.Width = System.Web.UI.WebControls.Unit.Pixel(300);
                ebLibraryAccountNo.Height = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebLibraryAccountNo.Top = "101";
				ebLibraryAccountNo.Left = "10";
				ebLibraryAccountNo.Bind = "ViewAccount.LegacyAccountNumber";
				ebLibraryAccountNo.Enabled = false;
				ebLibraryAccountNo.LabelBind = "";
				ebLibraryAccountNo.LabelText = "Legacy Account #";
				ebLibraryAccountNo.Moniker = "Welririx.Billing.Account";
				ebLibraryAccountNo.HasPopupButton = false;
				ebLibraryAccountNo.Visible = true;
				ebLibraryAccountNo.Text = oAccount.LegacyAccountNumber;
				// Caps the legacy number at 24 characters. This matches the MaxSize of the
				// external account number column further down.
				ebLibraryAccountNo.MaxLength = 24;
				gaEditBox.Controls.Add(ebLibraryAccountNo);
			}

			// Township EditBox
			EditBox ebTownship = null;
			if (e.IsSuccess)
			{
				ebTownship = new EditBox();
				ebTownship.ID = "townShip";
				// Township, service area and property use are read from oAccount.Address and carry
				// a LabelTip. These three also have HasPopupButton set to false.
				ebTownship.LabelTip = "Township where the account's address is. Editable only in the Address Viewer";
				ebTownship.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(160);
				ebTownship.Width = System.Web.UI.WebControls.Unit.Pixel(300);
                ebTownship.Height = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebTownship.Top = "126";
				ebTownship.Left = "10";
				ebTownship.Bind = "ViewAccount.Address.TownshipCode.Code";
				ebTownship.Enabled = false;
				ebTownship.LabelBind = "";
				ebTownship.LabelText = "Township";
				ebTownship.Moniker = "Welririx.Billing.Account";
				ebTownship.HasPopupButton = false;
				ebTownship.Visible = true;
				// Reads through Address and TownshipCode with no null check, so an account needs
				// both loaded to reach this line.
				ebTownship.Text	= oAccount.Address.TownshipCode.Code;
				ebTownship.EditAreaTip = oAccount.Address.TownshipCode.Description;
				gaEditBox.Controls.Add(ebTownship);
			}

			// Service_Area EditBox
			EditBox ebServiceArea = null;
			if (e.IsSuccess)
			{
				ebServiceArea = new EditBox();
				ebServiceArea.ID = "serviceArea";
				ebServiceArea.LabelTip = "Service area for the account's address. Editable only in the Address Viewer";
				ebServiceArea.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(160);
				ebServiceArea.Width = System.Web.UI.WebControls.Unit.Pixel(250);
                ebServiceArea.Height = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebServiceArea.Top = "151";
				ebServiceArea.Left = "10";
				ebServiceArea.Bind = "ViewAccount.Address.InOutServiceArea.Code";
				ebServiceArea.Enabled = false;
				ebServiceArea.LabelBind = "";
				ebServiceArea.LabelText = "Service Area";
				ebServiceArea.Moniker = "Welririx.Billing.Account";
				ebServiceArea.HasPopupButton = false;
				ebServiceArea.Visible = true;
				ebServiceArea.Text = oAccount.Address.InOutServiceArea.Code;
				ebServiceArea.EditAreaTip = oAccount.Address.InOutServiceArea.Description;
				gaEditBox.Controls.Add(ebServiceArea);
			}

			// Fixed Charges - Frequency EditBox
			DropDownBox ebFixedChargedFrequency             = null;
			// Needs both the utility billing server license and a successful result so far.
			// Without the license, slot Top 176 in the left column stays empty.
			if (CurrentUser.HasPurchasedServerLicense(UtilityBillingLicense) && e.IsSuccess)
			{
				ebFixedChargedFrequency                     = new DropDownBox();
				ebFixedChargedFrequency.ID                  = "ebFixedChargedFrequency";
				ebFixedChargedFrequency.LabelOffset         = System.Web.UI.WebControls.Unit.Pixel(160);
				ebFixedChargedFrequency.Width               = System.Web.UI.WebControls.Unit.Pixel(250);
				ebFixedChargedFrequency.Height              = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebFixedChargedFrequency.Bind                = "ViewAccount.Frequency";
				ebFixedChargedFrequency.Enabled             = false;
				ebFixedChargedFrequency.Top                 = "176";
				ebFixedChargedFrequency.Left                = "10";
				ebFixedChargedFrequency.LabelText           = "Fixed Charged Frequency";
				ebFixedChargedFrequency.Moniker             = "Welririx.Billing.Account";
				ebFixedChargedFrequency.Visible             = true;
				// ListBindEnum and the items both come from the frequency enum, and SelectedValue
				// is matched against those items by the enum value's name.
				ebFixedChargedFrequency.ListBindEnum        = "ViewAccount.Frequency";
			    var fnlyCharges = FixedChargesFrequency.FinalyBilling;
				// FinalyBilling is used only to get the enum type. Its own value has no effect on
				// which items are listed.
				ebFixedChargedFrequency.SetItemsFromEnum(fnlyCharges.GetType());				
				// The selection uses oAccount.Frequency.ToString(), so it has to match an item
				// text produced from the same enum type.
				ebFixedChargedFrequency.SelectedValue       = oAccount.Frequency.ToString();
				gaEditBox.Controls.Add(ebFixedChargedFrequency);
			}

			// Account_Class EditBox
			EditBox ebAccountClass = null;
			if (e.IsSuccess)
			{
				ebAccountClass = new EditBox();
				ebAccountClass.ID = "ebAccountClass";
				// The right column uses a 110-pixel label offset and Left 400, against 160 and
				// Left 10 on the left. Its Top values repeat the left column's 1, 26, 51, 76, 101,
				// 126, 151.
				ebAccountClass.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(110);
				ebAccountClass.Width = System.Web.UI.WebControls.Unit.Pixel(250);
                ebAccountClass.Height = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebAccountClass.Top = "1";
				ebAccountClass.Left = "400";
				ebAccountClass.Bind = "ViewAccount.Class.Code";
				ebAccountClass.Enabled = false;
				ebAccountClass.LabelBind = "";
				ebAccountClass.LabelText = "Account Class";
				ebAccountClass.Moniker = "Welririx.Billing.Account";
				ebAccountClass.HasPopupButton = true;
				ebAccountClass.Visible = true;
				ebAccountClass.Text	= oAccount.Class.Code;
				ebAccountClass.EditAreaTip = oAccount.Class.Description;
				gaEditBox.Controls.Add(ebAccountClass);
			}

			// Account_Area EditBox
			EditBox ebAccountArea = null;
			if (e.IsSuccess)
			{
				ebAccountArea = new EditBox();
				ebAccountArea.ID = "ebAccountArea";
				ebAccountArea.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(110);
				ebAccountArea.Width = System.Web.UI.WebControls.Unit.Pixel(250);
                ebAccountArea.Height = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebAccountArea.Top = "26";
				ebAccountArea.Left = "400";
				ebAccountArea.Bind = "ViewAccount.Area.Code";
				ebAccountArea.Enabled = false;
				ebAccountArea.LabelBind = "";
				ebAccountArea.LabelText = "Account Area";
				ebAccountArea.Moniker = "Welririx.Billing.Account";
				ebAccountArea.HasPopupButton = true;
				ebAccountArea.Visible = true;
				ebAccountArea.Text = oAccount.Area.Code;
				ebAccountArea.EditAreaTip = oAccount.Area.Description;
				gaEditBox.Controls.Add(ebAccountArea);
			}

			// Account_Group EditBox
			EditBox ebGroup = null;
			if (e.IsSuccess)
			{
				ebGroup = new EditBox();
				ebGroup.ID = "ebGroup";
				ebGroup.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(110);
				ebGroup.Width = System.Web.UI.WebControls.Unit.Pixel(250);
                ebGroup.Height = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebGroup.Top = "51";
				ebGroup.Left = "400";
				ebGroup.Bind = "ViewAccount.AccountGroup.Code";
				ebGroup.Enabled = false;
				ebGroup.LabelBind = "";
				ebGroup.LabelText = "Group";
				ebGroup.Moniker = "Welririx.Billing.Account";
				ebGroup.HasPopupButton = true;
				ebGroup.Visible = true;
				ebGroup.Text	= oAccount.AccountGroup.Code;
				ebGroup.EditAreaTip = oAccount.AccountGroup.Description;
				gaEditBox.Controls.Add(ebGroup);
			}

			// Account_SubGroup EditBox
			EditBox ebSubGroup = null;
			if (e.IsSuccess)
			{
				ebSubGroup = new EditBox();
				ebSubGroup.ID = "ebSubGroup";
				ebSubGroup.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(110);
				ebSubGroup.Width = System.Web.UI.WebControls.Unit.Pixel(250);
                ebSubGroup.Height = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebSubGroup.Top = "76";
				ebSubGroup.Left = "400";
				ebSubGroup.Bind = "ViewAccount.Subgroup.Code";
				ebSubGroup.Enabled = false;
				ebSubGroup.LabelBind = "";
				ebSubGroup.LabelText = "Subgroup";
				ebSubGroup.Moniker = "Welririx.Billing.Account";
				ebSubGroup.HasPopupButton = true;
				ebSubGroup.Visible = true;
				ebSubGroup.Text	= oAccount.Subgroup.Code;
				ebSubGroup.EditAreaTip = oAccount.Subgroup.Description;
				gaEditBox.Controls.Add(ebSubGroup);
			}

			// Business_Type EditBox
			EditBox ebBussinessType = null;
			if (e.IsSuccess)
			{
				ebBussinessType = new EditBox();
				ebBussinessType.ID = "ebBussinessType";
				ebBussinessType.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(110);
				ebBussinessType.Width = System.Web.UI.WebControls.Unit.Pixel(250);
                ebBussinessType.Height = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebBussinessType.Top = "101";
				ebBussinessType.Left = "400";
				ebBussinessType.Bind = "ViewAccount.BusinessType.Code";
				ebBussinessType.Enabled = false;
				ebBussinessType.LabelBind = "";
				ebBussinessType.LabelText = "Business Type";
				ebBussinessType.Moniker = "Welririx.Billing.Account";
				ebBussinessType.HasPopupButton = true;
				ebBussinessType.Visible = true;
				ebBussinessType.Text	= oAccount.BusinessType.Code;
				ebBussinessType.EditAreaTip = oAccount.BusinessType.Description;
				gaEditBox.Controls.Add(ebBussinessType);
			}

			// Property_Class EditBox
			EditBox ebPropertyUse = null;
			if (e.IsSuccess)
			{
				ebPropertyUse = new EditBox();
				ebPropertyUse.ID = "propertyUse";
				ebPropertyUse.LabelTip = "Property use for the account's address. Editable only in the Address Viewer";
				ebPropertyUse.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(110);
				ebPropertyUse.Width = System.Web.UI.WebControls.Unit.Pixel(250);
                ebPropertyUse.Height = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebPropertyUse.Top = "126";
				ebPropertyUse.Left = "400";
				ebPropertyUse.Bind = "ViewAccount.Address.PropertyUse.Code";
				ebPropertyUse.Enabled = false;
				ebPropertyUse.LabelBind = "";
				ebPropertyUse.LabelText = "Property Use";
				ebPropertyUse.Moniker = "Welririx.Billing.Account";
				ebPropertyUse.HasPopupButton = false;
				ebPropertyUse.Visible = true;
				ebPropertyUse.Text = oAccount.Address.PropertyUse.Code;
				ebPropertyUse.EditAreaTip = oAccount.Address.PropertyUse.Description;
				gaEditBox.Controls.Add(ebPropertyUse);
			}

			// Billing_Cycle EditBox
			EditBox ebBillingCycle = null;
			// Same license and result guard as the frequency drop-down. Without the license, the
			// right column ends at Top 126 with property use.
			if (CurrentUser.HasPurchasedServerLicense(UtilityBillingLicense) && e.IsSuccess)
			{
				ebBillingCycle = new EditBox();
				ebBillingCycle.ID = "ebBillingCycle";
				ebBillingCycle.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(110);
				ebBillingCycle.Width = System.Web.UI.WebControls.Unit.Pixel(250);
                ebBillingCycle.Height = System.Web.UI.WebControls.Unit.Pixel(numberOfPendingItems);
				ebBillingCycle.Top = "151";
				ebBillingCycle.Left = "400";
				ebBillingCycle.Bind = "ViewAccount.BillingCycle.Code";
				ebBillingCycle.Enabled = false;
				ebBillingCycle.LabelBind = "";
				ebBillingCycle.LabelText = "Billing Cycle";
				ebBillingCycle.Moniker = "Welririx.Billing.Account";
				ebBillingCycle.HasPopupButton = true;
				ebBillingCycle.Visible = true;
				ebBillingCycle.Text = oAccount.BillingCycle.Code;
				ebBillingCycle.EditAreaTip = oAccount.BillingCycle.Description;
				gaEditBox.Controls.Add(ebBillingCycle);
			}

            // Makes the outer account area the DynamicGUI parent again, so the grid's group area
            // is added beside gaEditBox and not inside it.
            gui.SetParent("gaAccount");

            ////////////////////////////////////////////////////////////////////////////////
			// External Account Information GroupArea
			////////////////////////////////////////////////////////////////////////////////
			Grid grid = null;
			// These stay unassigned when e has failed. They are only read inside the guarded block
			// where they are created.
			GridColumn gc_AccountNumber, gc_AccountType, gc_ExternalAccountKey, gc_Comments;
			DataTable dt;

			if (e.IsSuccess)
			{
				grid = new Grid();
				grid.ID = "gdExternalAccounts";
				grid.Title = "EXTERNAL ACCOUNTS";
                grid.EmptyMessage = "No Information";
				// Shows up to 15 rows, and CanGrow false keeps the grid at its fixed 190-pixel
				// height. It is placed at Top 200, below the 176 row of the left column.
				grid.MaxRows = 15;
				grid.CanGrow = false;
				grid.DisabledCanEdit = false;
				grid.FollowsBottomEdge = false;
				grid.FollowsRightEdge = true;
				// SortColumn has to name a GridColumn ID. Here it is the external account number
				// column, sorted descending.
				grid.SortColumn = "gcExternalAccountNo";
				grid.SortAscending = false;
				grid.Height = System.Web.UI.WebControls.Unit.Pixel(190);
				grid.Width = System.Web.UI.WebControls.Unit.Pixel(580);
				grid.Top = "200";
				// Links new rows to the parent account. The value read from ViewAccount.AccountKey
				// is written into WelririxAccount.AccountKey of the external account.
				grid.ForeignKeyDestination = "WelririxAccount.AccountKey";
				grid.Bind = "ViewAccount.ExternalAccounts";
				grid.ForeignKeySource = "ViewAccount.AccountKey";
				// The key column is the hidden "gcExternalAccountKey" column, so rows are
				// identified by the integer key and not by the visible account number.
				grid.KeyColumn = "gcExternalAccountKey";
				grid.UseBindForId = true;
				grid.RenderMode = GridRenderMode.Ajax;
				// Adding, editing and deleting rows all require the same manage-account update
				// access that also controls the review button.
				grid.AddAccessID = accid_ManageAccount_Update;
				grid.EditAccessID = accid_ManageAccount_Update;
				grid.DeleteAccessID = accid_ManageAccount_Update;

                // Hidden, unique, required and read-only integer key column. CanUpdate false stops
                // the key from being changed after a row exists.
                gc_ExternalAccountKey = new GridColumn();
                gc_ExternalAccountKey.ID = "gcExternalAccountKey";
                gc_ExternalAccountKey.DisplayName = "ExternalAccount Key";
                gc_ExternalAccountKey.HideAlways = true;
                gc_ExternalAccountKey.IsUnique = true;
                gc_ExternalAccountKey.Moniker = "Welririx.Billing.ExternalAccount";
                gc_ExternalAccountKey.Bind = "ExternalAccountKey";
                gc_ExternalAccountKey.ConvertNullRecs = false;
                gc_ExternalAccountKey.Width = System.Web.UI.WebControls.Unit.Pixel(50);
                gc_ExternalAccountKey.Required = true;
                gc_ExternalAccountKey.MaxSize = 30;
                gc_ExternalAccountKey.CanUpdate = false;
            gc_ExternalAccountKey.DataType = Welririx.UI.Web.Controls.DataType.Integer;
                gc_ExternalAccountKey.Format = EditBox.TextFormats.Time;
                gc_ExternalAccountKey.ReadOnly = true;
                grid.Columns.Add(gc_ExternalAccountKey);

                // The visible account number is required, marked unique and limited to 24
                // characters. The grid sorts on this column.
                gc_AccountNumber = new GridColumn();
                gc_AccountNumber.ID = "gcExternalAccountNo";
                gc_AccountNumber.DisplayName = "External Account #";
                gc_AccountNumber.HideAlways = false;
                gc_AccountNumber.IsUnique = true;
                gc_AccountNumber.Moniker = "Welririx.Billing.ExternalAccount";
                gc_AccountNumber.Bind = "ExternalAccountNo";
                gc_AccountNumber.ConvertNullRecs = false;
                gc_AccountNumber.Width = System.Web.UI.WebControls.Unit.Pixel(150);
                gc_AccountNumber.Required = true;
                gc_AccountNumber.MaxSize = 24;
            gc_AccountNumber.DataType = Welririx.UI.Web.Controls.DataType.String;
                grid.Columns.Add(gc_AccountNumber);

                // Type and Comments are optional and not unique. Only Type has a MaxSize of 30.
                gc_AccountType = new GridColumn();
                gc_AccountType.ID = "gcAccountType";
                gc_AccountType.DisplayName = "Type";
                gc_AccountType.HideAlways = false;
                gc_AccountType.IsUnique = false;
                gc_AccountType.Moniker = "Welririx.Billing.ExternalAccount";
                gc_AccountType.Bind = "ExternalAccountType";
                gc_AccountType.ConvertNullRecs = false;
                gc_AccountType.Width = System.Web.UI.WebControls.Unit.Pixel(120);
                gc_AccountType.MaxSize = 30;
            gc_AccountType.DataType = Welririx.UI.Web.Controls.DataType.String;
                grid.Columns.Add(gc_AccountType);

                gc_Comments = new GridColumn();
                gc_Comments.ID = "gcComments";
                gc_Comments.DisplayName = "Comments";
                gc_Comments.HideAlways = false;
                gc_Comments.IsUnique = false;
                gc_Comments.Moniker = "Welririx.Billing.ExternalAccount";
                gc_Comments.Bind = "Comments";
                gc_Comments.ConvertNullRecs = false;
                gc_Comments.Width = System.Web.UI.WebControls.Unit.Pixel(300);
            gc_Comments.DataType = Welririx.UI.Web.Controls.DataType.String;
                grid.Columns.Add(gc_Comments);

				// The DataTable columns are named after the GridColumn IDs, so each grid column
				// lines up with a table column of the same name.
				dt = new DataTable();
				dt.Columns.Add(new DataColumn("gcExternalAccountKey", typeof(int)));
				dt.Columns.Add(new DataColumn("gcExternalAccountNo", typeof(string)));
				dt.Columns.Add(new DataColumn("gcAccountType", typeof(string)));
				dt.Columns.Add(new DataColumn("gcComments", typeof(string)));

				// Each caption repeats the Bind of the matching grid column. The indexes 0 to 3
				// follow the order in which the columns were added.
				dt.Columns[0].Caption = "ExternalAccountKey";
				dt.Columns[1].Caption = "ExternalAccountNo";
				dt.Columns[2].Caption = "ExternalAccountType";
                dt.Columns[3].Caption = "Comments";

				// Values go into each row in column order: key, number, type, comments. An account
				// with no external accounts gives an empty table, and the grid then shows its "No
				// Information" message.
				foreach (IExternalAccount exAcct in oAccount.ExternalAccounts)
				{
					dt.Rows.Add(new object[] {exAcct.ExternalAccountKey, exAcct.ExternalAccountNo, exAcct.ExternalAccountType, exAcct.Comments});
				}

				GroupArea gaGrid = new GroupArea();
                gaGrid.ID = "gaGrid";
				// The grid's group area goes under "gaAccount" because of the SetParent call
				// above. A failure here is added to e along with the AddData result.
				e += gui.AddGroupArea(gaGrid);

				gaGrid.Controls.Add(grid);

				// The page is assigned before grid.State receives the table.
				grid.Page = iPage;
				e += grid.State.AddData(dt);
			}
			/////////////////////////////////////////////////////////////////////////////////
			// Manage Account Buttone
			/////////////////////////////////////////////////////////////////////////////////
			Button btReviewAccount = null;
			// Unlike the sections above, the button depends only on access and not on e, so it can
			// appear even after a failed step.
			if (CurrentUser.HasAccess(accid_ManageAccount_Update))
			{
				btReviewAccount = new Button();
				btReviewAccount.ID = "btReviewAccount";
				btReviewAccount.DownImageUrl = "Billing\\Review_pressed.gif";
				btReviewAccount.OverImageUrl = "Billing\\Review_mouseover.gif";
				btReviewAccount.UpImageUrl = "Billing\\Review.gif";
				btReviewAccount.ButtonText = "Review Account";
				btReviewAccount.ClickRuleId = "OnClickReviewProfileAccount";
                // Sets the parent again so the button lands in the outer area whatever the parent
                // was before. ClickRuleId names the rule that runs when the button is clicked.
                gui.SetParent("gaAccount");
				gui.AddButton(btReviewAccount);
			}

            // Stores a false changed flag and the built area under this section's state keys, for
            // use on later requests.
            SaveStateValue(m_ProfileAccount_Changed, false);
            SaveStateValue(m_ProfileAccount_Obj, clrgrp_account);

			return clrgrp_account;
		}

        /// <summary>
        /// Add account contacts section to the review profile screen
        /// </summary>
        private ColorGroupArea RenderProfile_AccountContact( IAccount oAccount)
        {
            // Runs the same way as e above. Each step is combined in, and the later contact
            // sections run only while it still reports success.
            Result result = Result.Success;
            // No height is set here, unlike the account area. Only width, title, colour and header
            // button are configured.
            ColorGroupArea contactsCg=new ColorGroupArea();
            contactsCg.ID = "gaContact";
            contactsCg.Title = "Contacts";
            contactsCg.TitleColor = ColorGroupArea.TitleBarColor.Green;
            contactsCg.FollowsRightEdge = true;
            contactsCg.Width = new System.Web.UI.WebControls.Unit(650);
            // Names the button ID created at the end when the user has update access.
            contactsCg.HeaderButtonStrings = "btReviewContacts";
            contactsCg.HeaderButtonOffset = 1;

            DynamicGUI dynGUI = new DynamicGUI(contactsCg);

            int accountKey = oAccount.AccountKey;

            // load the account contacts for the current account
            IAccountContactCollection accountContacts = NewComponent(m_ACCOUNTCONTACTSMoniker, CurrentUser) as IAccountContactCollection;
            // When NewComponent does not give an IAccountContactCollection, no grid area is added
            // and only the review button, if allowed, goes into the area.
            if (accountContacts != null)
            {
                // The account key must be set before Load so that only this account's contacts are
                // loaded.
                accountContacts.Account = accountKey;
                result += accountContacts.Load();

                // If the load fails, the area gets no grid group area at all. It is still returned
                // with its button.
                if (result.IsSuccess)
                {
                    GroupArea gaGrid = new GroupArea();
                    result += dynGUI.AddGroupArea(gaGrid);

                    // With zero contacts the empty gaGrid is still added, but none of the four
                    // contact sections are created.
                    if (accountContacts.Count > 0)
                    {
                        // Responsible party comes first, then send bills to, copies and notices.
                        // Each runs only if every earlier one succeeded. Only the first two
                        // receive the account key.
                        result += CreateResponsiblePartyGroupArea(gaGrid, accountKey, dynGUI);
                        if (result.IsSuccess)
                        {
                            result += CreateSendBillsToGroupArea(gaGrid, accountKey, dynGUI);
                        }
                        if (result.IsSuccess)
                        {
                            result += CreateSendCopiesToGroupArea(gaGrid, dynGUI);
                        }
                        if (result.IsSuccess)
                        {
                            result += CreateSendNoticesToGroupArea(gaGrid, dynGUI);
                        }
                    }
                }
            }
            // The button depends only on access, not on the load result, so it is also added when
            // loading failed.
            if (CurrentUser.HasAccess(accid_ManageAccount_Update))
            {
                Button btReview = new Button();
                btReview.ID = "btReviewContacts";
                btReview.DownImageUrl = "Billing\\Review_pressed.gif";
                btReview.OverImageUrl = "Billing\\Review_mouseover.gif";
                btReview.UpImageUrl = "Billing\\Review.gif";
                btReview.ButtonText = "Review";
                btReview.ClickRuleId = "OnClickLaunchAccountContactsInfo";
                // The button is added through a new DynamicGUI on contactsCg, not through the
                // earlier instance.
                dynGUI = new DynamicGUI(contactsCg);
                dynGUI.AddButton(btReview);
            }

            // Clears the contacts changed flag and stores this area under the contacts state keys,
            // the same pattern used for the account area.
            SaveStateValue(m_ProfileContacts_changed, false);
            SaveStateValue(m_ProfileContacts_Obj, contactsCg);

            // The accumulated result is not returned. Callers receive the area whether or not the
            // load and section steps succeeded.
            return contactsCg;
        }

	}
}
