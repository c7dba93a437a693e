/*
 * Covers the viewer's other popups: the pending bill message, deposit charges and their waiver,
 * trade waste, a new bill message, budget billing history, and the meters behind a service. Viewer
 * opens account 1001 from Lookup, and Tab switches the viewer to a named tab. Each test clicks a
 * link there and calls OpenWindow, which returns the popup as a Site for the test to drive.
 * PendingBillMessage and DepositCharges seed fixed keys that control names and assertions refer
 * to. Going back to a saved viewer page and posting it shows what the viewer displays after a
 * popup has saved.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.Billing.Tests
{
    /// <summary>
    /// Popups that the viewer opens. Consumption history, consumption per period and
    /// the one-off charges popup hang off parts of the viewer that the Utility Billing licence opens;
    /// the licence server refuses it, so no user reaches them. The multiple meter popup is reached
    /// through the services popup.
    /// </summary>
    public class ViewerPopupsTests : IDisposable
    {
        private readonly Site m_Site = new Site();
        /// <summary>
        /// Account 1001, the account the tests open.
        /// </summary>
        private readonly int m_Account;
        /// <summary>
        /// A second account whose rows must stay out of account 1001's popups.
        /// </summary>
        private readonly int m_Other;

        public ViewerPopupsTests()
        {
            TestDb.Clear();
            // Created before account 1001.
            m_Other = TestDb.Account("1", "Someone Else");
            m_Account = TestDb.Account("1001", "John Smith", street: "12 Oak Street");
        }

        public void Dispose()
        {
            m_Site.Dispose();
        }

        /// <summary>The viewer on account 1001, opened from the start page's lookup.</summary>
        private Site Viewer()
        {
            // Looks the account up by number. The returned site is the viewer page.
            return m_Site.OpenViewer("ebAccountNo", "1001");
        }

        private Site Tab(string name)
        {
            // Runs a tab's swap rule. For example, "Maintenance" gives Rule_swpMaintenance on
            // control tbMaintenance within tpAccountInfo.
            return Viewer().Rule("Rule_swp" + name, "tb" + name, "tpAccountInfo");
        }

        private void PendingBillMessage()
        {
            // Fixed keys: message 2 is XMAS and message 3 is RATE.
            TestDb.Exec("INSERT INTO Messages (MessagesKey, Code, Text) VALUES (2, 'XMAS', 'Happy holidays'), (3, 'RATE', 'Rates change in March')");
            // Setup row 5 puts RATE on the account as a pending bill message. Its key is the
            // suffix of the viewer's link lblPendBillMessageLink_5.
            TestDb.Exec("INSERT INTO BillTypeMessagesSetup (BillTypeMessagesSetupKey, Account, Message, AddedDateTime) VALUES (5, @p0, 3, now())", m_Account);
        }

        private void DepositCharges()
        {
            // Sets up two deposit charges under the DEP setup. Charge 2, of 50, is linked through
            // line item 2 to bill B-4. Charge 3, of 75, is linked through line item 3, which has
            // no bill.
            TestDb.Exec("INSERT INTO LineItemSetup (LineItemSetupKey, Code, Description) VALUES (1, 'DEP', 'Water deposit')");
            TestDb.Exec("INSERT INTO Bill (BillKey, Account, BillNumber) VALUES (4, @p0, 'B-4')", m_Account);
            TestDb.Exec("INSERT INTO LineItem (LineItemKey, Account, Bill, LineItemSetup) VALUES (2, @p0, 4, 1), (3, @p0, NULL, 1)", m_Account);
            TestDb.Exec("INSERT INTO DepositCharge (DepositChargeKey, Account, LineItemSetup, Amount, ChargedBy, ChargedDateTime) " +
                "VALUES (2, @p0, 1, 50, 'clerk1', '2026-01-05'), (3, @p0, 1, 75, 'clerk2', '2026-02-05')", m_Account);
            // These rows tie each charge to its line item, and so to that line item's bill if it
            // has one.
            TestDb.Exec("INSERT INTO DepositTransaction (Account, LineItem, DepositCharge) VALUES (@p0, 2, 2), (@p0, 3, 3)", m_Account);
            // E7 is the only employee ID the waiver test enters that exists. E9 does not.
            TestDb.Exec("INSERT INTO Employee (EmployeeID, Name) VALUES ('E7', 'Mary Major')");
            // The Deposits switch is on in every test that uses these charges.
            TestDb.Exec("INSERT INTO FeatureSwitch (Name, IsActivated) VALUES ('Deposits', true)");
        }

        [Fact]
        public void PendingBillMessageEditedInItsPopupIsSavedAndShownByTheViewer()
        {
            PendingBillMessage();
            // Clicks the pending message's link on the viewer.
            Viewer().Post("lblPendBillMessageLink_5", "click");
            // Saves the viewer's page to return to after the popup has saved.
            string viewerUrl = m_Site.Url, viewerHtml = m_Site.Html;
            Site popup = m_Site.OpenWindow();
            // The popup opens on the current message's text and shows the account's street.
            Assert.Contains("value=\"Rates change in March\"", popup.Html);
            Assert.Contains("12 Oak Street", popup.Html);

            // Enters XMAS as the code, then saves.
            popup.Post("ebMessageCode", "", "ebMessageCode", "XMAS").Click("btnSave");
            Assert.Contains("window.close()", popup.Html);
            // The setup row now points at message 2, XMAS.
            Assert.Equal(2, TestDb.Exec("SELECT Message FROM BillTypeMessagesSetup WHERE BillTypeMessagesSetupKey = 5"));

            // Reposting the saved viewer shows the new message's text.
            m_Site.Back(viewerUrl, viewerHtml).Post();
            Assert.Contains("Happy holidays", m_Site.Html);
        }

        [Fact]
        public void AnUnknownMessageCodeKeepsSaveOffAndDeleteTakesTheMessageOff()
        {
            PendingBillMessage();
            Viewer().Post("lblPendBillMessageLink_5", "click");
            string viewerUrl = m_Site.Url, viewerHtml = m_Site.Html;
            Site popup = m_Site.OpenWindow();

            // Enters a code that no message has.
            popup.Post("ebMessageCode", "", "ebMessageCode", "NONE");
            // The unknown code leaves Save disabled.
            Assert.Matches("name=\"[^\"]*btnSave\"[^>]*disabled=\"disabled\"", popup.Html);
            // The old message's text is no longer shown either.
            Assert.DoesNotContain("Rates change in March", popup.Html);

            // Delete removes the setup row, leaving the table empty.
            popup.Click("btnDelete");
            Assert.Equal(0L, TestDb.Exec("SELECT count(*) FROM BillTypeMessagesSetup"));
            m_Site.Back(viewerUrl, viewerHtml).Post();
            // The viewer no longer offers the message's link.
            Assert.DoesNotContain("lblPendBillMessageLink_5", m_Site.Html);
        }

        [Fact]
        public void DepositChargesListTheAccountsChargesWithTheirBillsAndOfferTheWaiver()
        {
            DepositCharges();
            // The deposit charges link sits on the maintenance tab.
            Site popup = Tab("Maintenance").Post("ttViewDepositCharges_0", "click").OpenWindow();

            // The first row is charge 3, the later one: code, description, charged by, date,
            // amount 75, an empty bill cell because line item 3 has no bill, and the Waive link.
            Assert.Equal(new[] { "DEP", "Water deposit", "clerk2", "02/05/2026", "75", "", "Waive" }, popup.Rows("grdDepositCharge")[0]);
            // Column 5 of the second row, charge 2, names bill B-4 through line item 2.
            Assert.Equal("B-4", popup.Rows("grdDepositCharge")[1][5]);
        }

        [Fact]
        public void WaivingADepositChargeSavesWhoWaivedItAndTheComments()
        {
            DepositCharges();
            // Opens the waiver window from the charges popup's Waive column.
            Site waiver = Tab("Maintenance").Post("ttViewDepositCharges_0", "click").OpenWindow()
                .Post("grdDepositCharge", "zoom:1:gcWaiveDepositCharge").OpenWindow();

            // An unknown employee ID sets a validation message on the name field.
            waiver.Post("ebWaivedBy", "", "ebWaivedBy", "E9");
            Assert.Contains("wxSetValidationMsg('ebWaivedByName','No employee has this ID.')", waiver.Html);
            // A known ID fills in that employee's name.
            waiver.Post("ebWaivedBy", "", "ebWaivedBy", "E7");
            Assert.Contains("value=\"Mary Major\"", waiver.Html);
            // Saves with a comment typed into the comments field.
            waiver.Click("btnSave", "htDepositComments", "Pensioner");

            Assert.Contains("window.close()", waiver.Html);
            // Charge 3 is now waived, points at employee E7 and points at a comments row holding
            // the typed text.
            Assert.Equal("E7|Pensioner", TestDb.Exec("SELECT e.EmployeeID || '|' || c.Text FROM DepositCharge d JOIN Employee e ON e.EmployeeKey = d.WaivedBy " +
                "JOIN Comments c ON c.CommentsKey = d.Comments WHERE d.DepositChargeKey = 3 AND d.IsWaived"));
        }

        [Fact]
        public void TradeWasteListsTheAccountsRowsAndHandsARowToItsMaintenance()
        {
            // The other account's row, which must not be listed.
            TestDb.Exec("INSERT INTO AccountTradeWaste (Account, Description, StartDate) VALUES (@p0, 'Other account', '2025-01-01')", m_Other);
            TestDb.Exec("INSERT INTO AccountTradeWaste (Account, Description, StartDate) VALUES (@p0, 'Grease trap', '2025-04-01')", m_Account);
            Site popup = Tab("Transactions").Post("ttViewAllUTradeWasteLink_0", "click").OpenWindow();

            // Single fails unless exactly one row is shown. Column 1 is the description.
            Assert.Equal("Grease trap", popup.Rows("gdAccountTradeWaste").Single()[1]);
            // Zooming the row's key hands it over to trade waste maintenance.
            popup.Post("gdAccountTradeWaste", "zoom:0:gcAccountTradeWasteKey");
            Assert.Contains("ManageAccountTradeWasteInformationApplet is not available", popup.Messages);
        }

        [Fact]
        public void ANewBillMessageShowsItsAccountAndOneTheAccountHasAlreadyIsRefused()
        {
            PendingBillMessage();
            // The create link on the maintenance tab opens the new bill message popup.
            Site popup = Tab("Maintenance").Post("ttCreateBillMessage_0", "click").OpenWindow();
            // The popup fills the account number, customer and address from the account.
            Assert.Equal(new[] { "1001", "John Smith", "12 Oak Street" }, new[] { popup.Value("ebAccountNo"), popup.Value("ebCustomer"), popup.Value("ebAddress") });

            // RATE is already on the account through setup 5, so saving is refused.
            popup.Post("ebMessageCode", "", "ebMessageCode", "RATE").Click("btnSave");
            Assert.Contains("This message is already on the account.", popup.Html);
            // The table still holds its single row.
            Assert.Equal(1L, TestDb.Exec("SELECT count(*) FROM BillTypeMessagesSetup"));
        }

        [Fact]
        public void BudgetBillingHistoryListsThePlansNewestFirst()
        {
            // An explicit key of 1 for the plans' bill type.
            TestDb.Exec("INSERT INTO BillType (BillTypeKey, BillType) VALUES (1, 'Utility')");
            // Plans start in 2024, 2026 and 2025, inserted out of date order.
            TestDb.Exec("INSERT INTO BudgetBillingPlan (Account, BillType, Status, PlanStartDate) VALUES (@p0, 1, 'Expired', '2024-01-01'), " +
                "(@p0, 1, 'Pending', '2026-01-01'), (@p0, 1, 'Expired', '2025-01-01')", m_Account);
            Site popup = Tab("Transactions").Post("lblViewBudgetBillingHistoryLink", "click").OpenWindow();

            // Column 2 is the status. With the newest start date first the order is 2026 Pending,
            // then 2025 and 2024, both Expired.
            Assert.Equal(new[] { "Pending", "Expired", "Expired" }, popup.Rows("grdBillLookup").Select(r => r[2]).ToArray());
            // Column 0 names the bill type.
            Assert.Equal("Utility", popup.Rows("grdBillLookup")[0][0]);
        }

        [Fact]
        public void MultipleMeterPopupListsTheMetersAtTheServicesPositionsFromTheServicesPopup()
        {
            // Reuses the address the account already has.
            object address = TestDb.Exec("SELECT Address FROM Account WHERE AccountKey = @p0", m_Account);
            TestDb.Exec("INSERT INTO ServiceDefinition (ServiceDefinitionKey, Service) VALUES (2, 'Water')");
            TestDb.Exec("INSERT INTO ServiceOptions (ServiceOptionsKey, ServiceDefinition, AssetType) VALUES (2, 2, 'Water')");
            // One water service. Its returned key is used by the positions.
            object service = TestDb.Exec("INSERT INTO AccountService (Account, ServiceOptions, StartDttm) VALUES (@p0, 2, '2025-01-01') RETURNING AccountServiceKey", m_Account);
            // The service holds positions 1 and 2 at the address.
            TestDb.Exec("INSERT INTO AccountServicePosition (AccountService, Address, Position, StartDateTime) VALUES (@p0, @p1, 1, '2025-01-01'), (@p0, @p1, 2, '2025-06-01')", service, address);
            // Three meters at the address. WM-3 sits at position 3, which the service does not
            // hold.
            TestDb.Exec("INSERT INTO WaterMeter (ID, Address, Position) VALUES ('WM-1', @p0, 1), ('WM-2', @p0, 2), ('WM-3', @p0, 3)", address);

            Site services = Tab("Maintenance").Post("ttModifyServiceLink_0", "click").OpenWindow();
            // With two meters the meter column reads Multiple instead of an ID.
            Assert.Equal("Multiple", services.Rows("grdServiceLookup").Single()[1]);
            // Zooming that cell opens the meter popup.
            Site meters = services.Post("grdServiceLookup", "zoom:0:gcMeterID").OpenWindow();
            // The popup lists only the meters at the service's positions, so WM-3 is left out.
            Assert.Equal(new[] { "WM-1", "WM-2" }, meters.Rows("grdMeterLookup").Select(r => r[0]).ToArray());
        }
    }
}
