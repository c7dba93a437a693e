/*
 * Builds the Consumption History and Quick Links sections of the account viewer's summary tab,
 * draws the consumption bar chart, and handles click events for opening accounts, linking or
 * unlinking transferred accounts, and toggling the profile account fields. Both section builders
 * read a shared SectionPosition state value, increment it, and save it back, so consecutive
 * sections get consecutive title bar colors. The viewed account is fetched from the component list
 * under m_COMPID_AccountView. Unlinking takes two steps: a click handler saves a direction in
 * state and opens a Yes/No box, and OnConfirmUnlinkTransferredAccounts reads that direction back
 * when the user answers.
 */
namespace Welririx.Billing {
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;
    using Welririx.Core.Prefs;
    using Welririx.Core.ConfigurationNew.Derived.Billing;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;
    using Button = Welririx.UI.Web.Controls.Button;

    public partial class AccountInformationViewerApplet : InfoViewerApplet {

        /// <summary>
        /// Adds the Consumption History group area, with a chart container and two header buttons,
        /// but only for users with the utility billing license and an account that has at least one
        /// graphable service. Each step runs only while the accumulated result is still successful.
        /// </summary>
        private Result RenderConsumptionHistory(DynamicGUI dynamicGUI, IAccount account) {
            Result result = Result.Success;
            // The counter is incremented and saved before the license check, so the next section's
            // color moves on even when this section is not drawn. For example, if state holds 2,
            // this area gets title color 3 and the next section reads 3.
            int sectionPosition = (int)GetStateValue("SectionPosition");
            sectionPosition++;
            SaveStateValue("SectionPosition", sectionPosition);
            ColorGroupArea colorGroupArea = new ipsTilePanelItem();
            if (CurrentUser.HasPurchasedServerLicense(UtilityBillingLicense) && HasGraphableService(account)) {
                colorGroupArea.ID = "gaConsHist";
                colorGroupArea.Title = "Consumption History";
                colorGroupArea.IconUrl = "history";
                colorGroupArea.FollowsRightEdge = true;
                colorGroupArea.TitleColor = (ColorGroupArea.TitleBarColor)sectionPosition;
                // These ids must match the ids of the two buttons added below, or the header will
                // not find them.
                colorGroupArea.HeaderButtonStrings = "btViewCons,btSetup";
                colorGroupArea.Width = Unit.Pixel(m_SummaryTab_RightWidth);
                result += dynamicGUI.AddColorGroupArea(colorGroupArea);
                if (result.IsSuccess) {
                    UserControlContainer userControlContainer = new UserControlContainer();
                    userControlContainer.ID = "uccConsChart";
                    userControlContainer.FollowsBottomEdge = false;
                    userControlContainer.FollowsRightEdge = false;
                    userControlContainer.ResizesToContent = true;
                    // The parent is set again before each add so that the container and both
                    // buttons go inside the group area rather than the previous parent.
                    dynamicGUI.SetParent("gaConsHist");
                    result += dynamicGUI.AddUserContrlContainer(userControlContainer);
                    if (result.IsSuccess) {
                        // Loads the chart user control into the container just added. The
                        // decorated name is used because controls are addressed by their
                        // applet-qualified id.
                        result += SwapView(GetDecoratedName("uccConsChart"), PagePath + "/ConsumptionChartSwap.ascx");
                    }
                    // Queues the chart data whenever the group area was added, even if the
                    // container or swap step failed. Any failure is folded into the result.
                    result += DrawConsumptionChart();
                }
                if (result.IsSuccess) {
                    Button viewButton = new Button();
                    viewButton.ID = "btViewCons";
                    viewButton.DownImageUrl = "Billing\\Display_pressed.gif";
                    viewButton.OverImageUrl = "Billing\\Display_mouseover.gif";
                    viewButton.UpImageUrl = "Billing\\Display.gif";
                    viewButton.ButtonText = "View consumption history";
                    viewButton.ClickRuleId = "OnClickViewConsumptionHistory";
                    dynamicGUI.SetParent("gaConsHist");
                    result += dynamicGUI.AddButton(viewButton);
                }
                if (result.IsSuccess) {
                    Button setupButton = new Button();
                    setupButton.ID = "btSetup";
                    setupButton.DownImageUrl = "Billing\\Setup_pressed.gif";
                    setupButton.OverImageUrl = "Billing\\Setup_mouseover.gif";
                    setupButton.UpImageUrl = "Billing\\Setup.gif";
                    setupButton.ButtonText = "Setup";
                    // Each menu entry names a click rule. Those rules presumably change the stored
                    // ConsGraph preference that DrawConsumptionChart reads.
                    setupButton.ContextMenu.Add(new MenuCommand("By Month", "OnClickConsGraphSetupMonth"));
                    setupButton.ContextMenu.Add(new MenuCommand("By Quarter", "OnClickConsGraphSetupQuarter"));
                    setupButton.ContextMenu.Add(new MenuCommand("By Trimester", "OnClickConsGraphSetupTrimester"));
                    dynamicGUI.SetParent("gaConsHist");
                    result += dynamicGUI.AddButton(setupButton);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true as soon as one service is marked graphable. It returns false for an account
        /// with no services.
        /// </summary>
        private bool HasGraphableService(IAccount account) {
            bool result = false;
            foreach (IAccountService service in account.AccountServices) {
                if (service.ServiceOptions.IsGraphable) {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the Quick Links group area from the account page's quick link layout collection.
        /// Each displayed layout is matched to its QuickLinks type element in the billing
        /// configuration, filtered by license, query, property, access and name rules, and then
        /// added as a clickable label. oAccount supplies the property compared against the
        /// configured value, while account, fetched from the component list, supplies the
        /// send-bills and send-notices flags.
        /// </summary>
        private Result RenderQLinks(DynamicGUI p_objDynamicGUI, IAccount oAccount) {
            Result result = Result.Success;
            BillingConfig billingConfig = (BillingConfig)ServerApplication.ConfigContext.GetConfig("Billing");
            LinksTypesConfigElement typesElement = billingConfig.Config.Links.GetTypesElement("QuickLinks");
            IAccount account = (IAccount)base.CompList.GetByID(m_COMPID_AccountView);
            // Same color sequencing as in RenderConsumptionHistory. The counter advances even if
            // the collection is empty and no area is added.
            int sectionPosition = (int)GetStateValue("SectionPosition");
            sectionPosition++;
            SaveStateValue("SectionPosition", sectionPosition);
            ColorGroupArea colorGroupArea = new ipsTilePanelItem();
            colorGroupArea.ID = "gaQLinks";
            colorGroupArea.Title = "Quick Links";
            colorGroupArea.IconUrl = "quicklinks";
            colorGroupArea.TitleColor = (ColorGroupArea.TitleBarColor)sectionPosition;
            colorGroupArea.FollowsRightEdge = true;
            colorGroupArea.Width = Unit.Pixel(m_SummaryTab_RightWidth);
            IAccountPageQLinkLayoutCollection accountPageQLinkLayoutCollection = (IAccountPageQLinkLayoutCollection)base.CompList.GetByID(m_CompID_QLinkLayoutCollection);
            if (!result.IsSuccess) {
                return result;
            }
            // A null collection yields a fatal result. An empty collection adds nothing and
            // returns success.
            if (accountPageQLinkLayoutCollection != null) {
                if (accountPageQLinkLayoutCollection.Count > 0) {
                    result += p_objDynamicGUI.AddColorGroupArea(colorGroupArea);
                    if (result.IsSuccess) {
                        bool include;
                        foreach (IAccountPageQLinkLayout layout in accountPageQLinkLayoutCollection) {
                            // Hidden layouts are skipped before the parent is set or any
                            // configuration is read.
                            if (!layout.IsDisplayed) {
                                continue;
                            }
                            p_objDynamicGUI.SetParent("gaQLinks");
                            if (!result.IsSuccess) {
                                break;
                            }
                            // Each value starts from the null default and is replaced only by a
                            // non-null configuration attribute, so later checks never see a null
                            // string.
                            string method = NullDefault.StringDefault;
                            string name = NullDefault.StringDefault;
                            string query = NullDefault.StringDefault;
                            string propertyName = NullDefault.StringDefault;
                            string expectedValue = NullDefault.StringDefault;
                            string accessId = NullDefault.StringDefault;
                            include = true;
                            // The layout's quick link value, as a string, is the key into the
                            // configured QuickLinks types.
                            LinksTypeConfigElement typeElement = typesElement.GetTypeElement(layout.QuickLink.ToString());
                            if (typeElement.Name != null) {
                                name = typeElement.Name;
                            }
                            if (typeElement.Method != null) {
                                method = typeElement.Method;
                            }
                            if (typeElement.Property != null) {
                                propertyName = typeElement.Property;
                            }
                            if (typeElement.Value != null) {
                                expectedValue = typeElement.Value;
                            }
                            // An access id is recorded only when it is above the integer null
                            // default. Otherwise accessId keeps its default and the access check
                            // below does not apply to it.
                            if (typeElement.AccessID > NullDefault.IntDefault) {
                                int accessID = typeElement.AccessID;
                                accessId = accessID.ToString();
                            }
                            if (typeElement.Query != null) {
                                query = typeElement.Query;
                            }
                            // A configured license that the user has not purchased excludes the
                            // link. An empty license imposes no restriction.
                            if (!string.IsNullOrEmpty(typeElement.License) && !CurrentUser.HasPurchasedServerLicense(typeElement.License)) {
                                include = false;
                            }
                            // The query, property, access and name rules run only when the
                            // configured name equals the layout's quick link. Otherwise only the
                            // license check above decides inclusion.
                            if (name.Equals(layout.QuickLink)) {
                                if (query.Trim().Length > 1) {
                                    // The out parameter replaces include with whether the query
                                    // matches the current account. This call also appends the
                                    // account key restriction to the query string.
                                    result += EvaluateQuickLinkExpression(ref query, out include);
                                }
                                // The property comparison runs only for a configured value longer
                                // than one character. It applies only when the account property is
                                // a Boolean, and other property types leave include unchanged.
                                if (expectedValue.Length > 1 && include) {
                                    object property = oAccount.GetProperty(propertyName);
                                    Type type = property.GetType();
                                    if (type.FullName.Equals("System.Boolean")) {
                                        // The link is kept only when the account's Boolean
                                        // property equals the configured value after conversion.
                                        include = (((bool)property != Converter.StringToBoolean(expectedValue)) ? false : true);
                                    }
                                }
                                if (include && result.IsSuccess) {
                                    if (accessId.Length > 0 && !CurrentUser.HasAccess(Converter.CastToInt(accessId))) {
                                        include = false;
                                    }
                                    if (include) {
                                        // Users who can update direct debit details presumably
                                        // reach them through another link, so the view-only link
                                        // is hidden for them.
                                        if (name.Equals("View Direct Debit Information") && CurrentUser.HasAccess(accid_DirectDebit_Update)) {
                                            include = false;
                                        }
                                        // Each toggle pair shows only the action that would change
                                        // the current state. For example, the Do Not Send Bills
                                        // link is hidden when DoNotSendBills is already "Y", and
                                        // the Send Bills link is hidden when it is "N" or blank.
                                        if (name.Equals(ServerApplication.Strings.LoadLocalString("DoNotSendBills", this)) && account.DoNotSendBills.Equals("Y")) {
                                            include = false;
                                        }
                                        if (name.Equals(ServerApplication.Strings.LoadLocalString("SendBills", this)) && (account.DoNotSendBills.Equals("N") || account.DoNotSendBills.Equals(""))) {
                                            include = false;
                                        }
                                        if (name.Equals(ServerApplication.Strings.LoadLocalString("SendNotices", this)) && (account.DoNotSendNotices.Equals("N") || account.DoNotSendNotices.Equals(""))) {
                                            include = false;
                                        }
                                        if (name.Equals(ServerApplication.Strings.LoadLocalString("DoNotSendNotices", this)) && account.DoNotSendNotices.Equals("Y")) {
                                            include = false;
                                        }
                                        // The add adjustment package link is shown only when the
                                        // named billing feature switch is activated.
                                        if (name.Equals(ServerApplication.Strings.LoadLocalString("AddAdjustmentPackage", this)) && !FeatureSwitchesCollection.IsActivated(BillingFeatureSwitches.CA6350EnableCreditsAsAJob)) {
                                            include = false;
                                        }
                                        // Links whose click rule is OnClickEditCustomTab need the
                                        // manage account update right.
                                        if (method == "OnClickEditCustomTab" && !CurrentUser.HasAccess(accid_ManageAccount_Update)) {
                                            include = false;
                                        }
                                    }
                                }
                            }
                            if (include && result.IsSuccess) {
                                // The label id gets the layout key as a suffix so each link
                                // control is unique, and method becomes the click rule fired by
                                // the link.
                                result += p_objDynamicGUI.AddLabel("lblQuickLink_" + layout.AccountPageQLinkLayoutKey, layout.QuickLink, method, p_bIsLink: true, DynamicGUI.ControlAlignment.Left, p_bEncodeLabelText: true);
                            }
                            if (!result.IsSuccess) {
                                break;
                            }
                        }
                        if (result.IsSuccess) {
                            p_objDynamicGUI.SetParent("gaQLinks");
                            // A blank line is added after the last link to separate this area from
                            // whatever follows.
                            result += p_objDynamicGUI.AddBlankLine();
                        }
                    }
                }
            } else {
                result = new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Fatal, " IAccountPageGroupLayoutCollectionComponent was null in DisplayGroupsInfo.");
            }
            return result;
        }

        /// <summary>
        /// Decides whether a quick link applies to the viewed account by counting Account rows that
        /// satisfy the configured free-form expression and belong to that account. For account key
        /// 42, an expression Q becomes "Q AND ACCOUNT.ACCOUNTKEY =42", and one or more matching
        /// rows set the out flag to true.
        /// </summary>
        private Result EvaluateQuickLinkExpression(ref string sExpression, out bool p_bIncludeQuickLink) {
            Result result = Result.Success;
            // The flag starts false, so a failed schema load or data source init, which leaves
            // count at 0, excludes the link.
            p_bIncludeQuickLink = false;
            IAccount account = (IAccount)base.CompList.GetByID(m_COMPID_AccountView);
            // Because sExpression is passed by ref, the caller's query string also gains this
            // clause.
            sExpression = sExpression + " AND ACCOUNT.ACCOUNTKEY =" + account.AccountKey;
            DBOperativeCollection selectOperatives = new DBOperativeCollection();
            DBOperativeCollection whereOperatives = new DBOperativeCollection();
            whereOperatives.Add(new IDOpFreeForm(sExpression));
            // The selected column only gives SelectCount something to count. The where clause
            // decides the result.
            selectOperatives.Add(new IDOperativeByCommonID("Billing", "Account.AccountKey"));
            CDBSchema schema = new CDBSchema();
            DataSource dataSource = new DataSource();
            SchemaLoader schemaLoader = new SchemaLoader(CurrentUser.GetProvider());
            result += schemaLoader.GenerateSchemaByCommonID("Billing", m_Account, ref schema);
            int count = 0;
            result += dataSource.Init(schema, CurrentUser.GetProvider());
            if (result.IsSuccess) {
                result += dataSource.SelectCount(selectOperatives, whereOperatives, ref count);
            }
            if (count > 0) {
                p_bIncludeQuickLink = true;
            }
            return result;
        }

        /// <summary>
        /// Formats a date relative to today. The null default date gives an empty string,
        /// yesterday, today and tomorrow give words, and any other date gives the short date
        /// string. Only the date part is compared, so a time of day does not change the outcome.
        /// </summary>
        private static string DisplayDate(DateTime Date) {
            string result = string.Empty;
            if (Date == NullDefault.DateTimeDefault) {
                result = string.Empty;
            } else if (Date.Date == DateTime.Today.AddDays(-1.0)) {
                result = "yesterday";
            } else if (Date.Date == DateTime.Today) {
                result = "today";
            } else if (Date.Date == DateTime.Today.AddDays(1.0)) {
                result = "tomorrow";
            } else {
                result = Date.ToShortDateString();
            }
            return result;
        }

        /// <summary>
        /// Builds the consumption bar chart for the viewed account and queues a chart update
        /// command on the page. Does nothing, and returns success, when the account component is
        /// missing.
        /// </summary>
        private Result DrawConsumptionChart() {
            Result result = Result.Success;
            IAccount account = null;
            account = (IAccount)base.CompList.GetByID(m_COMPID_AccountView);
            if (account != null) {
                string chartSetting = (string)CurrentUser.Preferences.Get("Billing", "MAP", "ConsGraph");
                // A user without a saved ConsGraph preference gets the monthly unit, and that
                // default is stored so later renders read it back.
                if (chartSetting == null) {
                    chartSetting = m_UNIT_Month;
                    CurrentUser.Preferences.Set(m_UNIT_Month, "Billing", "MAP", "ConsGraph");
                }
                ChartPreference chartPreference = new ChartPreference(chartSetting);
                string xAxisCaption = chartSetting;
                string yAxisCaption = "";
                // The chart window runs back NumberOfMonths from the current time. For example, a
                // 12-month preference starts 12 months before now.
                DateTime startDate = DateTime.Now.AddMonths(-chartPreference.NumberOfMonths);
                string decoratedName = GetDecoratedName("chtConsumption");
                BarChart barChart = new BarChart(decoratedName);
                // These sentinels stay unchanged if no service returns data. The x labels step
                // below checks for that case.
                int lowestMonth = int.MaxValue;
                int highestMonth = int.MinValue;
                // A failure here is asserted rather than added to result, so it does not stop the
                // captions or the update command.
                DrawAccountServices(account, chartPreference, ref yAxisCaption, startDate, barChart, ref lowestMonth, ref highestMonth).Assert("Unable to draw graph for services");
                // The unit caption, or an empty string, is used as the key for its localized text.
                result += LoadLocalString(ref yAxisCaption, yAxisCaption);
                barChart.YLabel = yAxisCaption;
                if (lowestMonth != int.MaxValue) {
                    // One label is produced per month in the observed range. For example, months 3
                    // to 8 give 8 - 3 + 1 = 6 labels, stepped by MonthSteps in the system culture.
                    barChart.SetMonthXLabels(lowestMonth, chartPreference.MonthSteps, highestMonth - lowestMonth + 1, ServerApplication.SysConfig.Culture);
                }
                result += LoadLocalString(ref xAxisCaption, xAxisCaption);
                barChart.XLabel = xAxisCaption;
                if (result.IsSuccess) {
                    // This assignment replaces the earlier result, which is success at this point,
                    // with the outcome of queuing the chart update.
                    result = Page.AddCommand(new CmdChartUpdate(decoratedName, barChart));
                }
            }
            return result;
        }

        /// <summary>
        /// Adds one bar chart item per service that passes ShouldGraphService, filled with that
        /// service's consumption since startDate at the preference's frequency. The last non-blank
        /// unit caption returned becomes the y axis caption. A failing service stops the loop, and
        /// the failing result is returned because each call assigns result instead of adding to it.
        /// </summary>
        private Result DrawAccountServices(IAccount account, ChartPreference preference, ref string yAxisCaption, DateTime startDate, BarChart consumptionImage, ref int lowestMonth, ref int highestMonth) {
            Result result = Result.Success;
            string unitCaption = "";
            yAxisCaption = "";
            // This array is declared once and passed by ref to each service call.
            double[][] consumptionData = null;
            foreach (IAccountService service in account.AccountServices) {
                if (!ShouldGraphService(service, startDate)) {
                    continue;
                }
                BarChart.BarChartItem item = new BarChart.BarChartItem();
                item.Label = service.ServiceOptions.ServiceDefinition.Service;
                result = service.GetConsumptionData(ref consumptionData, preference.Frequency, startDate, ref unitCaption);
                if (!string.IsNullOrWhiteSpace(unitCaption)) {
                    yAxisCaption = unitCaption;
                }
                if (result.HasFailed) {
                    break;
                }
                if (consumptionData != null) {
                    AddReturnedConsumptionData(preference, consumptionImage, ref lowestMonth, ref highestMonth, consumptionData, item);
                }
            }
            return result;
        }

        /// <summary>
        /// Creates Frequency slots holding the double null default, then fills them from the last
        /// slot backwards, one slot per data point. Each data point holds a month number at index 0
        /// and a value at index 1. For Frequency 12 and three points, slots 11, 10 and 9 receive
        /// the values and slots 0 to 8 keep the default. The data therefore must not hold more than
        /// Frequency points. The month range shared across services widens to cover every month
        /// seen.
        /// </summary>
        private void AddReturnedConsumptionData(ChartPreference preference, BarChart consumptionImage, ref int lowestMonth, ref int highestMonth, double[][] consumptionData, BarChart.BarChartItem item) {
            for (int i = 0; i < preference.Frequency; i++) {
                item.Values.Add(NullDefault.DoubleDefault);
            }
            int valueIndex = preference.Frequency - 1;
            foreach (double[] dataPoint in consumptionData) {
                item.Values[valueIndex] = dataPoint[1];
                valueIndex--;
                lowestMonth = Math.Min(lowestMonth, (int)dataPoint[0]);
                highestMonth = Math.Max(highestMonth, (int)dataPoint[0]);
            }
            consumptionImage.Items.Add(item);
        }

        /// <summary>
        /// A service is graphed only when it is marked graphable, has a start date, and has either
        /// no stop date or one on or after the chart's start date. A service stopped before the
        /// window begins would have no bars to show.
        /// </summary>
        private bool ShouldGraphService(IAccountService service, DateTime minimumDate) {
            bool result = true;
            if (!service.ServiceOptions.IsGraphable) {
                result = false;
            } else if (service.StartDateTime == NullDefault.DateTimeDefault) {
                result = false;
            } else if (service.StopDateTime != NullDefault.DateTimeDefault && service.StopDateTime < minimumDate) {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// The clicked label's id ends with "lblAccount_" followed by the account key, and 11 is
        /// the length of that prefix. For example, a source id ending in "lblAccount_57" yields key
        /// 57. A key of 1 or less opens nothing. Otherwise a child account viewer opens and always
        /// refreshes this one when it closes.
        /// </summary>
        public Result OnClickAccount() {
            Result result = Result.Success;
            string sourceID = base.VContext.SourceID;
            int index = sourceID.IndexOf("lblAccount_");
            string strAccountKey = sourceID.Substring(index + 11);
            int accountKey = Converter.CastToInt(strAccountKey);
            if (accountKey > 1) {
                result += CallChildApplet("Welririx.Billing.AccountInformationViewerApplet", OnPopupCloseAlwaysRefresh, accountKey);
            }
            return result;
        }

        /// <summary>
        /// Asks the user to confirm unlinking the account this one was transferred to. It needs the
        /// unlink right and an account key above 1. A user without the right gets a no-access
        /// message instead.
        /// </summary>
        public Result OnClickUnlinkTransferredToAccount() {
            Result result = Result.Success;
            IAccount account = (IAccount)base.CompList.GetByID(m_COMPID_AccountView);
            if (account != null) {
                if (CurrentUser.HasAccess(accid_TransferredAccount_Unlink)) {
                    if (account.AccountKey > 1) {
                        string message = NullDefault.StringDefault;
                        string title = NullDefault.StringDefault;
                        result += ServerApplication.Strings.LoadLocalString(ref title, this, "UnlinkTransferredDialogTitle");
                        result += ServerApplication.Strings.LoadLocalString(ref message, this, "UnlinkTransferredAccountMessage", account.Number, account.TransferredTo.Number);
                        if (result.IsSuccess) {
                            // Direction 1 is saved before the dialog opens, because
                            // OnConfirmUnlinkTransferredAccounts reads it back to choose which
                            // link to remove.
                            SaveStateValue(SVUnlinkTransferredAccount, 1);
                            result += OpenMessageBox(message, CmdShowMessageBox.MessageBoxType.YesNo, title, null, 500, 150, false, OnConfirmUnlinkTransferredAccounts, CmdShowMessageBox.MessageBoxButton.YesNo);
                        }
                    }
                } else {
                    result += DisplayMessage(m_MsgId_NoAccRight, "unlinking transferred accounts");
                }
            } else {
                result += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account component is null in OnClickUnlinkTransferredToAccount()");
            }
            return result;
        }

        /// <summary>
        /// Same flow as OnClickUnlinkTransferredToAccount, but for the account this one was moved
        /// from. The message names the moved-out account, and direction 2 is saved.
        /// </summary>
        public Result OnClickUnlinkTransferredFromAccount() {
            Result result = Result.Success;
            IAccount account = (IAccount)base.CompList.GetByID(m_COMPID_AccountView);
            if (account != null) {
                if (CurrentUser.HasAccess(accid_TransferredAccount_Unlink)) {
                    if (account.AccountKey > 1) {
                        string message = NullDefault.StringDefault;
                        string title = NullDefault.StringDefault;
                        result += ServerApplication.Strings.LoadLocalString(ref title, this, "UnlinkTransferredDialogTitle");
                        result += ServerApplication.Strings.LoadLocalString(ref message, this, "UnlinkTransferredAccountMessage", account.Number, account.MovedOutAccount.Number);
                        if (result.IsSuccess) {
                            SaveStateValue(SVUnlinkTransferredAccount, 2);
                            result += OpenMessageBox(message, CmdShowMessageBox.MessageBoxType.YesNo, title, null, 500, 150, false, OnConfirmUnlinkTransferredAccounts, CmdShowMessageBox.MessageBoxButton.YesNo);
                        }
                    }
                } else {
                    result += DisplayMessage(m_MsgId_NoAccRight, "unlinking transferred accounts");
                }
            } else {
                result += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account component is null in OnClickUnlinkTransferredToAccount()");
            }
            return result;
        }

        /// <summary>
        /// Runs when the unlink dialog closes. Only a first input of "Yes" acts. Any other answer,
        /// or a null one, returns success without changes.
        /// </summary>
        public Result OnConfirmUnlinkTransferredAccounts(params object[] p_objInput) {
            Result result = Result.Success;
            if (p_objInput[0] != null && Converter.CastToString(p_objInput[0]).Equals("Yes")) {
                IAccount account = (IAccount)base.CompList.GetByID(m_COMPID_AccountView);
                // Direction 1 unlinks the transferred-to account and 2 unlinks the
                // transferred-from account. Any other value unlinks nothing but still refreshes
                // the viewer.
                int unlinkDirection = (int)GetStateValue(SVUnlinkTransferredAccount);
                if (unlinkDirection == 1) {
                    result += account.UnlinkTransferredToAccount();
                } else if (unlinkDirection == 2) {
                    result += account.UnlinkTransferredFromAccount();
                }
                if (result.IsSuccess) {
                    // The viewer is refreshed so the transfer links and quick links reflect the
                    // unlink.
                    result += RefreshAccountInformationViewer(null);
                }
            }
            return result;
        }

        /// <summary>
        /// Opens the link transferred account applet for the viewed account with direction 1, the
        /// transferred-to side. Accounts with key 1 or less are ignored.
        /// </summary>
        public Result OnClickLinkTransferredToAccount() {
            Result result = Result.Success;
            IAccount account = (IAccount)base.CompList.GetByID(m_COMPID_AccountView);
            if (account != null) {
                if (account.AccountKey > 1) {
                    result += CallChildApplet("Welririx.Billing.LinkTransferredAccountApplet", OnPopupClose, account, 1);
                }
            } else {
                result += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account component is null in OnClickLinkTransferredToAccount()");
            }
            return result;
        }

        /// <summary>
        /// Same as OnClickLinkTransferredToAccount, but passes direction 2 for the transferred-from
        /// side.
        /// </summary>
        public Result OnClickLinkTransferredFromAccount() {
            Result result = Result.Success;
            IAccount account = (IAccount)base.CompList.GetByID(m_COMPID_AccountView);
            if (account != null) {
                if (account.AccountKey > 1) {
                    result += CallChildApplet("Welririx.Billing.LinkTransferredAccountApplet", OnPopupClose, account, 2);
                }
            } else {
                result += new Result(this, CustomCodes.ComponentIsNullFromCompList, ResultSeverity.Error, "Account component is null in OnClickLinkTransferredFromAccount()");
            }
            return result;
        }

        /// <summary>
        /// Toggle between enabling and saving the profile account fields
        /// </summary>
        public Result OnClickReviewProfileAccount() {
            // The stored flag is true while the fields are editable, so the next click saves. It
            // is flipped only when the save or enable succeeds, so a failure leaves the applet in
            // its current mode and the next click retries the same action.
            Result result = Result.Success;

            //retrieve the state
            bool p_Enable = (bool)this.GetStateValue(m_EnableProfileAccountField);

            if (p_Enable == true) {
                result += this.SaveAndDisableProfileAccout();

                //save the state after db save
                if (result.IsSuccess) {
                    this.SaveStateValue(m_EnableProfileAccountField, false);
                }
            } else {
                result += this.EnableFieldsProfileAccout();

                //save the current state
                if (result.IsSuccess) {
                    this.SaveStateValue(m_EnableProfileAccountField, true);
                }
            }

            return result;
        }

        /// <summary>
        /// Method to enabe profile account fields
        /// </summary>
        private Result EnableFieldsProfileAccout() {
            // Queues client commands that enable each profile account edit box. Fixed charge
            // frequency is enabled only for holders of the utility billing license.
            Result result = Result.Success;

            result += this.Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("ebAccountClass"), "enabled", true));
            result += this.Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("ebBillingStatus"), "enabled", true));
            result += this.Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("ebAccountArea"), "enabled", true));
            result += this.Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("ebBillingStatusDate"), "enabled", true));
            result += this.Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("ebGroup"), "enabled", true));
            result += this.Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("ebBillPrintException"), "enabled", true));
            result += this.Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("ebSubGroup"), "enabled", true));
            result += this.Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("ebBillingCycle"), "enabled", true));
            result += this.Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("ebLegacyAccountNumber"), "enabled", true));
            result += this.Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("ebBussinessType"), "enabled", true));

            if (CurrentUser.HasPurchasedServerLicense(UtilityBillingLicense)) {
                result += this.Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("ebBillingCycle"), "enabled", true));
                result += this.Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("ebFixedChargedFrequency"), "enabled", true));
            }

            if (result.IsSuccess) {
                // The review button's text changes to Save only if every enable command was
                // queued, so the button label matches the mode flag that
                // OnClickReviewProfileAccount saves.
                result += this.Page.AddCommand(new CmdSetActionButtonAttribute("btReviewAccount", false, "Text", "Save"));
            }
            return result;
        }
    }
}
