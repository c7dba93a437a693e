/*
 * Builds the read-only parts of an account viewer applet: the Profile tab's Account Values and
 * Attachments boxes, and the right-hand column of the status tab, which holds consumption history,
 * services, CDR permits and licenses, and quick links. Each render method creates a
 * ColorGroupArea, uses a DynamicGUI to add labels, text templates and buttons to it, and records
 * what it built with SaveStateValue. Errors are gathered in a Result with +=, and later steps run
 * only while IsSuccess holds. DisplayRightSideGroupsInfo sets the "SectionPosition" state value to
 * 7 before calling the section renderers in a fixed order, and RenderServices reads that value,
 * raises it by one and uses it to pick its title color.
 */
namespace Welririx.Billing
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using System.Web.UI;

	using Welririx.Core;
	using Welririx.Core.Business;
    using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;

	using String = System.String;
	using Button = Welririx.UI.Web.Controls.Button;
	using DateTime = System.DateTime;
	

	/// <summary>
	/// This applet represents a Account object and displays its attributes.
	/// </summary>
	public partial class AccountInformationViewerApplet : InfoViewerApplet
	{
		/// <summary>
		/// This method renders the Profile tab info.
		/// </summary>
		/// <param name="oAccount"></param>
		private ColorGroupArea RenderProfile_AccountValues(IAccount oAccount)
		{
			// Builds a blue 650x270 box that lists up to eight numeric and eight character
			// consumption values as disabled edit boxes, with an optional Review header button.
			ColorGroupArea gaAccountValues = new ColorGroupArea();
			Result lRes = Result.Success; 
			gaAccountValues.Title = "Account Values";   
			gaAccountValues.ID =  "gaAccountValues";
			gaAccountValues.TitleColor = ColorGroupArea.TitleBarColor.Blue;
			gaAccountValues.FollowsRightEdge = true;
			gaAccountValues.Width = 650;
			gaAccountValues.Height = 270;
			// The header string names the Review button ID even when the user lacks update access
			// and the button is never added further down.
			gaAccountValues.HeaderButtonStrings = "btReviewAccountValues";
			gaAccountValues.HeaderButtonOffset = 1;
			
			// The edit boxes go straight into gaEditBox.Controls rather than through the
			// DynamicGUI, so their Top and Left values are the only thing that places them.
			DynamicGUI dgAccountValues = new DynamicGUI(gaAccountValues);
			GroupArea gaEditBox = new GroupArea();
			gaEditBox.ID = "gaEditBox";
			lRes += dgAccountValues.AddGroupArea(gaEditBox);
			// positionY goes up by 25 before each numeric box is placed, so the first visible box
			// sits at Top 50. Slots with an empty title are skipped without leaving a gap: with
			// titles only in slots 1 and 4, those boxes land at 50 and 75.
			int positionY = 25;

            // Only an empty title hides a slot; any other title shows the slot, with the title as
            // its label. The setup component is read from CompList by ID and cast without a null
            // check.
            IConsumptionValueTitleSetup icvTitleSetup = (IConsumptionValueTitleSetup)CompList.GetByID(m_CompID_ConsumptionValueTitleSetup);
			if (icvTitleSetup.NumericField1Title != "")			
			{		
				EditBox ebNumValue1 = new EditBox();
                // Numeric values are shown in Currency format and keep the two decimal places that
                // CreateEditBox sets; the label is bound to the matching setup title.
                ebNumValue1 = CreateEditBox("ebNum1", "ViewAccount.NumericConsValue1", icvTitleSetup.NumericField1Title, "Welririx.Billing.Account", EditBox.TextFormats.Currency, "ConsumptionValueTitleSetup.NumericField1Title", oAccount.NumericConsValue1.ToString());
				
				// After n visible numeric boxes positionY equals 25 + 25*n, so it is still 25 only
				// when no numeric slot was drawn, which the empty-box check below depends on.
				positionY = positionY + 25;
				ebNumValue1.Top = positionY.ToString();
				gaEditBox.Controls.Add(ebNumValue1);
			}
			if (icvTitleSetup.NumericField2Title != "")			
			{		
				EditBox ebNumValue2 = new EditBox();
                ebNumValue2 = CreateEditBox("ebNum2", "ViewAccount.NumericConsValue2", icvTitleSetup.NumericField2Title, "Welririx.Billing.Account", EditBox.TextFormats.Currency, "ConsumptionValueTitleSetup.NumericField2Title", oAccount.NumericConsValue2.ToString());
				
				positionY = positionY + 25;
				ebNumValue2.Top = positionY.ToString();
				gaEditBox.Controls.Add(ebNumValue2);
			}
			if (icvTitleSetup.NumericField3Title != "")			
			{		
				EditBox ebNumValue3 = new EditBox();
                ebNumValue3 = CreateEditBox("ebNum3", "ViewAccount.NumericConsValue3", icvTitleSetup.NumericField3Title, "Welririx.Billing.Account", EditBox.TextFormats.Currency, "ConsumptionValueTitleSetup.NumericField3Title", oAccount.NumericConsValue3.ToString());
				
				positionY = positionY + 25;
				ebNumValue3.Top = positionY.ToString();
				gaEditBox.Controls.Add(ebNumValue3);
			}
			if (icvTitleSetup.NumericField4Title != "")			
			{		
				EditBox ebNumValue4 = new EditBox();
                ebNumValue4 = CreateEditBox("ebNum4", "ViewAccount.NumericConsValue4", icvTitleSetup.NumericField4Title, "Welririx.Billing.Account", EditBox.TextFormats.Currency, "ConsumptionValueTitleSetup.NumericField4Title", oAccount.NumericConsValue4.ToString());
				
				positionY = positionY + 25;
				ebNumValue4.Top = positionY.ToString();
				gaEditBox.Controls.Add(ebNumValue4);
			}
			if (icvTitleSetup.NumericField5Title != "")			
			{		
				EditBox ebNumValue5 = new EditBox();
                ebNumValue5 = CreateEditBox("ebNum5", "ViewAccount.NumericConsValue5", icvTitleSetup.NumericField5Title, "Welririx.Billing.Account", EditBox.TextFormats.Currency, "ConsumptionValueTitleSetup.NumericField5Title", oAccount.NumericConsValue5.ToString());
				
				positionY = positionY + 25;
				ebNumValue5.Top = positionY.ToString();
				gaEditBox.Controls.Add(ebNumValue5);
			}
			if (icvTitleSetup.NumericField6Title != "")			
			{		
				EditBox ebNumValue6 = new EditBox();
                ebNumValue6 = CreateEditBox("ebNum6", "ViewAccount.NumericConsValue6", icvTitleSetup.NumericField6Title, "Welririx.Billing.Account", EditBox.TextFormats.Currency, "ConsumptionValueTitleSetup.NumericField6Title", oAccount.NumericConsValue6.ToString());
				
				positionY = positionY + 25;
				ebNumValue6.Top = positionY.ToString();
				gaEditBox.Controls.Add(ebNumValue6);
			}
			if (icvTitleSetup.NumericField7Title != "")			
			{		
				EditBox ebNumValue7 = new EditBox();
                ebNumValue7 = CreateEditBox("ebNum7", "ViewAccount.NumericConsValue7", icvTitleSetup.NumericField7Title, "Welririx.Billing.Account", EditBox.TextFormats.Currency, "ConsumptionValueTitleSetup.NumericField7Title", oAccount.NumericConsValue7.ToString());
				
				positionY = positionY + 25;
				ebNumValue7.Top = positionY.ToString();
				gaEditBox.Controls.Add(ebNumValue7);
			}
			if (icvTitleSetup.NumericField8Title != "")			
			{		
				EditBox ebNumValue8 = new EditBox();
                ebNumValue8 = CreateEditBox("ebNum8", "ViewAccount.NumericConsValue8", icvTitleSetup.NumericField8Title, "Welririx.Billing.Account", EditBox.TextFormats.Currency, "ConsumptionValueTitleSetup.NumericField8Title", oAccount.NumericConsValue8.ToString());
				
				positionY = positionY + 25;
				ebNumValue8.Top = positionY.ToString();
				gaEditBox.Controls.Add(ebNumValue8);
			}

			// The character column keeps its own counter, so both columns start at Top 50. With
			// three numeric titles and one character title, the numeric boxes sit at 50, 75 and
			// 100 and the character box at 50.
			int positionYCharValue = 25;
			if (icvTitleSetup.CharacterField1Title != "")			
			{		
				EditBox ebCharValue1 = new EditBox();
				// Character values show the Code of each CharacterConsValue with no text format.
				// Left is set to 490 to put them in a second column, while the numeric boxes keep
				// the default Left.
				ebCharValue1 = CreateEditBox("ebCharValue1", "ViewAccount.CharacterConsValue1.Code", icvTitleSetup.CharacterField1Title, "Welririx.Billing.Account", EditBox.TextFormats.None, "ConsumptionValueTitleSetup.CharacterField1Title", oAccount.CharacterConsValue1.Code.ToString());
				
				positionYCharValue = positionYCharValue + 25;
				ebCharValue1.Top = positionYCharValue.ToString();
				ebCharValue1.Left = "490";
				gaEditBox.Controls.Add(ebCharValue1);
			}
			if (icvTitleSetup.CharacterField2Title != "")			
			{		
				EditBox ebCharValue2 = new EditBox();
				ebCharValue2 = CreateEditBox("ebCharValue2", "ViewAccount.CharacterConsValue2.Code", icvTitleSetup.CharacterField2Title, "Welririx.Billing.Account", EditBox.TextFormats.None, "ConsumptionValueTitleSetup.CharacterField2Title", oAccount.CharacterConsValue2.Code.ToString());
				
				positionYCharValue = positionYCharValue + 25;
				ebCharValue2.Top = positionYCharValue.ToString();
				ebCharValue2.Left = "490";
				gaEditBox.Controls.Add(ebCharValue2);
			}
			if (icvTitleSetup.CharacterField3Title != "")			
			{		
				EditBox ebCharValue3 = new EditBox();
				ebCharValue3 = CreateEditBox("ebCharValue3", "ViewAccount.CharacterConsValue3.Code", icvTitleSetup.CharacterField3Title, "Welririx.Billing.Account", EditBox.TextFormats.None, "ConsumptionValueTitleSetup.CharacterField3Title", oAccount.CharacterConsValue3.Code.ToString());
				
				positionYCharValue = positionYCharValue + 25;
				ebCharValue3.Top = positionYCharValue.ToString();
				ebCharValue3.Left = "490";
				gaEditBox.Controls.Add(ebCharValue3);
			}
			if (icvTitleSetup.CharacterField4Title != "")			
			{		
				EditBox ebCharValue4 = new EditBox();
				ebCharValue4 = CreateEditBox("ebCharValue4", "ViewAccount.CharacterConsValue4.Code", icvTitleSetup.CharacterField4Title, "Welririx.Billing.Account", EditBox.TextFormats.None, "ConsumptionValueTitleSetup.CharacterField4Title", oAccount.CharacterConsValue4.Code.ToString());
				
				positionYCharValue = positionYCharValue + 25;
				ebCharValue4.Top = positionYCharValue.ToString();
				ebCharValue4.Left = "490";
				gaEditBox.Controls.Add(ebCharValue4);
			}
			if (icvTitleSetup.CharacterField5Title != "")			
			{		
				EditBox ebCharValue5 = new EditBox();
				ebCharValue5 = CreateEditBox("ebCharValue5", "ViewAccount.CharacterConsValue5.Code", icvTitleSetup.CharacterField5Title, "Welririx.Billing.Account", EditBox.TextFormats.None, "ConsumptionValueTitleSetup.CharacterField5Title", oAccount.CharacterConsValue5.Code.ToString());
				
				positionYCharValue = positionYCharValue + 25;
				ebCharValue5.Top = positionYCharValue.ToString();
				ebCharValue5.Left = "490";
				gaEditBox.Controls.Add(ebCharValue5);
			}
			if (icvTitleSetup.CharacterField6Title != "")			
			{		
				EditBox ebCharValue6 = new EditBox();
				ebCharValue6 = CreateEditBox("ebCharValue6", "ViewAccount.CharacterConsValue6.Code", icvTitleSetup.CharacterField6Title, "Welririx.Billing.Account", EditBox.TextFormats.None, "ConsumptionValueTitleSetup.CharacterField6Title", oAccount.CharacterConsValue6.Code.ToString());
				
				positionYCharValue = positionYCharValue + 25;
				ebCharValue6.Top = positionYCharValue.ToString();
				ebCharValue6.Left = "490";
				gaEditBox.Controls.Add(ebCharValue6);
			}
			if (icvTitleSetup.CharacterField7Title != "")			
			{		
				EditBox ebCharValue7 = new EditBox();
				ebCharValue7 = CreateEditBox("ebCharValue7", "ViewAccount.CharacterConsValue7.Code", icvTitleSetup.CharacterField7Title, "Welririx.Billing.Account", EditBox.TextFormats.None, "ConsumptionValueTitleSetup.CharacterField7Title", oAccount.CharacterConsValue7.Code.ToString());
				
				positionYCharValue = positionYCharValue + 25;
				ebCharValue7.Top = positionYCharValue.ToString();
				ebCharValue7.Left = "490";
				gaEditBox.Controls.Add(ebCharValue7);
			}
			if (icvTitleSetup.CharacterField8Title != "")			
			{		
				EditBox ebCharValue8 = new EditBox();
				ebCharValue8 = CreateEditBox("ebCharValue8", "ViewAccount.CharacterConsValue8.Code", icvTitleSetup.CharacterField8Title, "Welririx.Billing.Account", EditBox.TextFormats.None, "ConsumptionValueTitleSetup.CharacterField8Title", oAccount.CharacterConsValue8.Code.ToString());
				
				positionYCharValue = positionYCharValue + 25;
				ebCharValue8.Top = positionYCharValue.ToString();
				ebCharValue8.Left = "490";
				gaEditBox.Controls.Add(ebCharValue8);
			}
			// The Review button is added only for users with update access on the account.
			if (CurrentUser.HasAccess(accid_ManageAccount_Update))
			{
				Button btReviewAccountValues = new Button();
				btReviewAccountValues.ID = "btReviewAccountValues";
                btReviewAccountValues.DownImageUrl = "Billing\\Review_pressed.gif";
                btReviewAccountValues.OverImageUrl = "Billing\\Review_mouseover.gif";
				btReviewAccountValues.ButtonText = "Review";
                btReviewAccountValues.UpImageUrl = "Billing\\Review.gif";
				btReviewAccountValues.ClickRuleId = "OnClickReviewProfileAccountValues";
				dgAccountValues.AddButton(btReviewAccountValues);
			}				
			
            // Each render clears the changed flag and stores the newly built box under the
            // account-values state key, replacing any stored earlier.
            SaveStateValue(m_ProfileAccountValues_Changed, false);
			SaveStateValue(m_ProfileAccountValues_Obj, gaAccountValues);

			// Check the drawn account values and flag the "empty box" state variable accordingly.
			if( positionY != 25 || positionYCharValue != 25)
			{
				// Only the false case is written; when no box was drawn, m_bEmptyBox keeps
				// whatever value it already had.
				SaveStateValue(m_bEmptyBox, false);
			}

			return gaAccountValues;
		}

        /// <summary>
        /// Returns a disabled 235x20 pixel edit box with a 130 pixel label offset, a popup button
        /// and two decimal places. Top and Left are left unset for the caller to position, and
        /// DecimalPlaces is set to 2 for character boxes as well.
        /// </summary>
        private EditBox CreateEditBox(string sID, string sBind, string sLabelText, string sMoniker, EditBox.TextFormats FormatType, string sLabelBind, string sText)
        {
            return new EditBox()
            {
                ID = sID,
                LabelOffset = System.Web.UI.WebControls.Unit.Pixel(130),
                Width = System.Web.UI.WebControls.Unit.Pixel(235),
                Height = System.Web.UI.WebControls.Unit.Pixel(20),
                Bind = sBind,
                Enabled = false,
                LabelText = sLabelText,
                Moniker = sMoniker,
                Visible = true,
                FormatType = FormatType,
                HasPopupButton = true,
                LabelBind = sLabelBind,
                Text = sText,
                DecimalPlaces = 2
            };
        }

        /// <summary>
		/// This method renders the Attachments box
		/// in the Profile tab info.
		/// </summary>
		/// <param name="oAccount"></param>
        private ColorGroupArea RenderProfile_Attachments(IAccount oAccount)
        {
			// Builds a 650 pixel wide blue box with one bullet line that gives the number of
			// attachments, plus a Review header button. No height is set.
			ColorGroupArea gaAttachments = new ColorGroupArea();
			Result lRes = Result.Success; 
			gaAttachments.Title = "Attachments";   
			gaAttachments.ID =  "gaAttachments";
			gaAttachments.TitleColor = ColorGroupArea.TitleBarColor.Blue;
			gaAttachments.FollowsRightEdge = true;
			gaAttachments.Width = 650;

			// AddButton(Button p_btButton) - use this command to add a button,
			// but remember to set the string equal to the array of button names
			// if buttons are to be added at runtime - only use ONE button...
			gaAttachments.HeaderButtonStrings = "btReviewAttachments";
			gaAttachments.HeaderButtonOffset = 1;
			  
			// define the dynamic GUI
			DynamicGUI dgAttachments = new DynamicGUI(gaAttachments);

            // The "Noattachement" text stays in place when the account has zero attachments. One
            // attachment switches to "oneattachment", and more than one uses
            // "morethanoneattachment" with the count passed as its argument, so 3 attachments pass
            // "3".
            string sNoAttachements = ServerApplication.Strings.LoadLocalString("Noattachement", this);

            IAccountAttachmentCollection Attachments =
            ServerApplication.NewComponent("Welririx.Billing.AccountAttachmentCollection", CurrentUser.UserInfo) as IAccountAttachmentCollection;

            Attachments.Account = oAccount.AccountKey;
            // The count comes from oAccount.BillingAttachments.
            if (oAccount.BillingAttachments.Count == 1)
            {
                sNoAttachements = ServerApplication.Strings.LoadLocalString("oneattachment", this);
            }
            else if (oAccount.BillingAttachments.Count > 1)
            {
                sNoAttachements = ServerApplication.Strings.LoadLocalString("morethanoneattachment", this, new string[] { oAccount.BillingAttachments.Count.ToString() });
            }

            // Use adaptive text template to render text containing only label.

            lRes += dgAttachments.AddTextTemplate("ttAttachments", "{0}", 400, true, "BulletImage.gif");
            // The parent is set to the text template so the label fills its {0} placeholder, then
            // set back to gaAttachments before the button is added; without that reset the button
            // would be added inside the template.
            dgAttachments.SetParent("ttAttachments");
            lRes += dgAttachments.AddLabel("lblAttachments", sNoAttachements, NullDefault.StringDefault, true);

            // create a new "review" button
            Button btReviewAttachments = new Button();
            // This Review button is added without any access check, unlike the Account Values one.
            btReviewAttachments.ID = "btReviewAttachments";
            btReviewAttachments.DownImageUrl = "Billing\\Review_pressed.gif";
            btReviewAttachments.OverImageUrl = "Billing\\Review_mouseover.gif";
            btReviewAttachments.UpImageUrl = "Billing\\Review.gif";
            btReviewAttachments.ButtonText = "Review";
            btReviewAttachments.ClickRuleId = "OnclickReviewProfileAttachments";

            dgAttachments.SetParent("gaAttachments");
            lRes += dgAttachments.AddButton(btReviewAttachments);

			// Like the Account Values box, this clears the changed flag and stores the built box
			// under its own state key.
			this.SaveStateValue(m_ProfileAttachments_Changed, false);
			this.SaveStateValue(m_ProfileAttachments_Obj, gaAttachments);

			return gaAttachments;

        } // RenderProfile_Attachments(IAccount oAccount)

		/// <summary>
		/// This method sets up and controls the tab dipslay.  Panes on the lefthand
		/// side are controlled individually via a different method.
		/// </summary>
		/// <returns>If an applet is returned, access is granted to the tab</returns>
		private Result InitStatusTab()
		{
			// Left-side groups are displayed first, and the right-side groups only when that
			// succeeded; the returned Result combines both steps.
			Result lRes = Result.Success; 
			lRes += this.DisplayGroupsInfo();
            if (lRes.IsSuccess)
            {
                lRes += this.DisplayRightSideGroupsInfo();
            }
			return lRes;
		}

        private Result RenderServices(DynamicGUI p_objDynamicGUI, IAccount oAccount)
        {
            Result lRes = Result.Success;
            // DefineSummaryServicesDataTable sets up the columns and LoadSummaryServicesTable
            // fills them. The rows are read by the names gcServiceKey, gcService, gcDate,
            // gcAction, gcMeterId, gcCompKey and gcAssetType.
            DataTable dtSummaryServices = new DataTable();
            DefineSummaryServicesDataTable(dtSummaryServices);

            // "SectionPosition" has to be stored as a boxed int, or this unboxing cast throws. The
            // value is raised by one and cast to TitleBarColor: a stored 7 gives color value 8. It
            // is saved back only after the box is added, so the next section gets the next color.
            int positionX = (int)GetStateValue("SectionPosition");

            ColorGroupArea gaSummarySerives = new ipsTilePanelItem();
            // Without the utility billing license nothing is added and Success is returned.
            if ((CurrentUser.HasPurchasedServerLicense(UtilityBillingLicense)))
            {
                bool boolMoreServices = false;
                if (lRes.IsSuccess)
                {
                    // The out flag reports that the account has more services than the table
                    // lists; it triggers the "MoreServices" link below.
                    lRes += LoadSummaryServicesTable(oAccount.AccountServices, ref dtSummaryServices, out boolMoreServices);
                }

                // With no rows no box or buttons are added and SectionPosition is left unchanged.
                if (lRes.IsSuccess && dtSummaryServices.Rows.Count > 0)
                {
                    positionX = positionX + 1;

                    gaSummarySerives.ID = "gaSummarySerives";
                    gaSummarySerives.Title = "Services";
                    gaSummarySerives.IconUrl = "services";
                    gaSummarySerives.TitleColor = (ColorGroupArea.TitleBarColor)positionX;
                    gaSummarySerives.FollowsRightEdge = true;
                    gaSummarySerives.HeaderButtonOffset = 2;

                    // The header names must match the IDs of buttons added later; btAddService is
                    // listed only under the same open-account and update-access test used when
                    // adding it.
                    if ((bool)GetStateValue(SVClosedAccount) == false && CurrentUser.HasAccess(accid_ManageAccount_Update) == true)
                    {
                        gaSummarySerives.HeaderButtonStrings = "btAddService,btViewServices";
                    }
                    else
                    {
                        gaSummarySerives.HeaderButtonStrings = "btViewServices";
                    }
                    gaSummarySerives.Width = Unit.Pixel(m_SummaryTab_RightWidth);

                    lRes += p_objDynamicGUI.AddColorGroupArea(gaSummarySerives);

                    if (lRes.IsSuccess)
                    {
                        this.SaveStateValue("SectionPosition", positionX);

                        // Each row gets a text template "ttService_<key>" with four placeholders.
                        // The four labels that follow fill them in order: service, action date,
                        // meter flag and meter ID. The parent is set back to the template before
                        // each label, and the service key must be unique per row to keep the
                        // control IDs distinct.
                        foreach (DataRow rowSummaryService in dtSummaryServices.Rows)
                        {
                            p_objDynamicGUI.SetParent("gaSummarySerives");
                            lRes += p_objDynamicGUI.AddTextTemplate("ttService_" + rowSummaryService["gcServiceKey"].ToString(), "{0} {1} {2} {3}", m_TxtTemplate_Width, true, "BulletImage.gif");
							
							// Service type / Service Category label, linked
							if (lRes.IsSuccess)
							{
								string sServiceItemText = string.Empty;
										// The service name label is linked to the OnClickService
										// rule.
										sServiceItemText = rowSummaryService["gcService"].ToString();

								p_objDynamicGUI.SetParent("ttService_" + rowSummaryService["gcServiceKey"].ToString());
								lRes += p_objDynamicGUI.AddLabel("lblService_" + rowSummaryService["gcServiceKey"].ToString(), sServiceItemText, "OnClickService", true);
							}
                            // Start/Stop Date
                            if (lRes.IsSuccess)
							{
								string sDateItemText = string.Empty;
								// A date equal to NullDefault.DateTimeDefault leaves the text
								// blank. The label is still added so the template's {1}
								// placeholder is filled. Otherwise the text is the gcAction value,
								// a non-breaking space and the short date.
								DateTime dtDateItem = Convert.ToDateTime(rowSummaryService["gcDate"]);
								if (dtDateItem != NullDefault.DateTimeDefault)
									sDateItemText = rowSummaryService["gcAction"].ToString() + "&nbsp;" + dtDateItem.ToShortDateString();
								
								p_objDynamicGUI.SetParent("ttService_" + rowSummaryService["gcServiceKey"].ToString());
								lRes += p_objDynamicGUI.AddLabel("lblActionDate_" + rowSummaryService["gcServiceKey"].ToString(), "&nbsp;" + sDateItemText, string.Empty, true);
							}
							// Meter? label
							if (lRes.IsSuccess)
							{
								string sMeterItemText = string.Empty;
								// Any gcMeterId value other than an empty string marks the row
								// with "- Meter".
								if (!rowSummaryService["gcMeterId"].Equals(string.Empty))
									sMeterItemText = "- Meter";
								
								p_objDynamicGUI.SetParent("ttService_" + rowSummaryService["gcServiceKey"].ToString());
								lRes += p_objDynamicGUI.AddLabel("lblMeter_" + rowSummaryService["gcServiceKey"].ToString(), "&nbsp;" + sMeterItemText, string.Empty, true);
							}
							// Meter ID label
							if (lRes.IsSuccess)
							{
								string sMeterIDItemText = string.Empty;
								p_objDynamicGUI.SetParent("ttService_" + rowSummaryService["gcServiceKey"].ToString());

								// Don't make it a link if it's a string.Empty
								if (rowSummaryService["gcMeterId"].Equals(string.Empty))
								{
									lRes += p_objDynamicGUI.AddLabel("lblMeterId_" + rowSummaryService["gcServiceKey"].ToString(), "&nbsp;" + sMeterIDItemText, string.Empty, true);
								}
								else if (rowSummaryService["gcMeterId"].Equals(m_ServiceMeter_Multiple))
								{
									sMeterIDItemText = rowSummaryService["gcMeterId"].ToString();
									lRes += p_objDynamicGUI.AddLabel("lblMeterId_" + rowSummaryService["gcServiceKey"].ToString(), "&nbsp;" + sMeterIDItemText, "OnClickMultipleMeter", true);
								}
								else
								{
									sMeterIDItemText = rowSummaryService["gcMeterId"].ToString();
									// The single-meter label ID packs the service key, component
									// key and asset type: key 12, component 5 and asset type W
									// give "lblMeterId12_5_W", with no underscore after the
									// prefix.
									lRes += p_objDynamicGUI.AddLabel("lblMeterId" + rowSummaryService["gcServiceKey"].ToString() + "_" + rowSummaryService["gcCompKey"].ToString() + "_" + rowSummaryService["gcAssetType"].ToString(), "&nbsp;" + sMeterIDItemText, "OnClickMeterId", true);
								}
							}
                        } // foreach
                    } // lRes.IsSuccess
                
					// This link is added whenever more services exist, whatever lRes holds at this
					// point. It uses the same OnClickViewServices rule as the view button.
					if (boolMoreServices == true)
					{

						string sMoreServices = ServerApplication.Strings.LoadLocalString("MoreServices", this);

						p_objDynamicGUI.SetParent("gaSummarySerives");
						lRes += p_objDynamicGUI.AddLabel("lblService_MoreServices", sMoreServices, "OnClickViewServices", true);
					}

                    if (lRes.IsSuccess)
                    {
                        // Same open-account and update-access test as the header string above, so
                        // the header and the button added here stay in step.
                        if ((bool)GetStateValue(SVClosedAccount) == false && CurrentUser.HasAccess(accid_ManageAccount_Update) == true)
                        {
                            Button btAddService = new Button();
                            btAddService.ID = "btAddService";
                            btAddService.DownImageUrl = "Billing\\Add_pressed.gif";
                            btAddService.OverImageUrl = "Billing\\Add_mouseover.gif";
                            btAddService.UpImageUrl = "Billing\\Add.gif";
                            btAddService.ToolTip = "Add service to this account";
                            btAddService.ClickRuleId = "OnClickStartService";

                            p_objDynamicGUI.SetParent("gaSummarySerives");
                            lRes += p_objDynamicGUI.AddButton(btAddService);
                        }
                    }

                    if (lRes.IsSuccess)
                    {
                        // The view button is added whenever earlier steps succeeded; both header
                        // string variants list it.
                        Button btViewServices = new Button();
                        btViewServices.ID = "btViewServices";
                        btViewServices.DownImageUrl = "Billing\\Display_pressed.gif";
                        btViewServices.OverImageUrl = "Billing\\Display_mouseover.gif";
                        btViewServices.UpImageUrl = "Billing\\Display.gif";
                        btViewServices.ToolTip = "View all services on this account";
                        btViewServices.ClickRuleId = "OnClickViewServices";

                        p_objDynamicGUI.SetParent("gaSummarySerives");
                        lRes += p_objDynamicGUI.AddButton(btViewServices);
                    }
					
                } // services exist
            }
			
			return lRes;
        }

		// This is AI. AccountInformation tab
		private Result DisplayRightSideGroupsInfo()
		{
			Result lRes = Result.Success;
			// The account is taken from CompList. A null account gives a critical
			// ComponentIsNullFromCompList result and nothing is rendered.
			IAccount oAccount = (IAccount)CompList.GetByID(m_COMPID_AccountView);

			if (oAccount != null)
			{
				// SwapView has to load RightSideGroups.ascx into the uccRightSideGroups container
				// before gaRightSideGroups can be found by its decorated name.
				lRes += SwapView(GetDecoratedName("uccRightSideGroups"), PagePath + "/RightSideGroups.ascx");
				if (lRes.IsSuccess)
				{
					GroupArea gaRightSideGroups = (GroupArea)FindControl(GetDecoratedName("gaRightSideGroups"));
					if (gaRightSideGroups != null)
					{
						DynamicGUI dgRightSideGroups = new DynamicGUI(gaRightSideGroups);
						if (dgRightSideGroups != null)
						{
                            // The value 7 seeds the title color sequence that the following
                            // sections step through.
                            SaveStateValue("SectionPosition", 7);
							lRes += RenderConsumptionHistory(dgRightSideGroups, oAccount);
                            if (lRes.IsSuccess)
                            {
                                // Each section is started from the default parent because the
                                // previous renderer leaves the DynamicGUI parent pointing inside
                                // its own group area.
                                dgRightSideGroups.SetToDefaultParent();
                                lRes += RenderServices(dgRightSideGroups, oAccount);
                            }
                            if (lRes.IsSuccess)
                            {
                                dgRightSideGroups.SetToDefaultParent();
                                lRes += RenderCDRPermitsLicenses(dgRightSideGroups);
                            }
                            if (lRes.IsSuccess)
                            {
                                // Quick links appear only when the account is not closed and the
                                // user has update access.
                                if ((bool)GetStateValue(SVClosedAccount) == false && CurrentUser.HasAccess(accid_ManageAccount_Update) == true)
                                {
                                    dgRightSideGroups.SetToDefaultParent();
                                    lRes += RenderQLinks(dgRightSideGroups, oAccount);
                                }
                            }
                        }
						else
						{
							lRes = new Result(this, AccountInformationViewerApplet.CustomCodes.ComponentIsNull, ResultSeverity.Critical,
								" DynamicGUI was null in DisplayGroupsInfo().");
						}
					}
					else
					{
						lRes = new Result(this, AccountInformationViewerApplet.CustomCodes.ControlNotFound, ResultSeverity.Critical, 
							" GroupArea not found in DisplayGroupsInfo().");
					}
				}
			}
			else
			{
				lRes = new Result(this,AccountInformationViewerApplet.CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Critical, 
					" IAccount Component was null in DisplayRightSideGroupsInfo.");
			}
			return lRes;
		}
    }
}
