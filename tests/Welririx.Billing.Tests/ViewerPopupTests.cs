/*
 * Drives the viewer's popups end to end through the test site. Each test seeds rows with TestDb,
 * opens account 1001's viewer through Popup, runs one viewer rule and reads the grids of the
 * window that rule opened. Popup keeps the viewer's URL and HTML so a test can go back to that
 * page and post it again, which is how the tests check that the viewer refreshes after a popup
 * closes. Most tests also seed rows on the placeholder account, key 2, to prove that each popup
 * filters by account. A "... is not available" message is how a test sees that a zoom or button
 * handed over to another applet.
 */
using System;
using System.Linq;
using Xunit;

namespace Welririx.Billing.Tests
{
    /// <summary>
    /// The popups that the viewer's rules open, from the start page through Lookup
    /// and the viewer of account 1001. The viewer's links to them sit in tabs whose views are
    /// tested elsewhere, so the viewer's rule is run as the page's script runs it.
    /// </summary>
    public class ViewerPopupTests : IDisposable
    {
        /// <summary>
        /// One site per test instance. xUnit builds a new instance for each test, so neither this
        /// site nor the database state left by the constructor carries over between tests. Dispose
        /// releases the site.
        /// </summary>
        private readonly Site m_Site = new Site();
        private readonly int m_Account;
        /// <summary>
        /// Set only by Popup. A test that later goes back to the viewer with Back must call Popup
        /// first, or this and m_ViewerHtml are still null.
        /// </summary>
        private string m_ViewerUrl;
        private string m_ViewerHtml;

        public ViewerPopupTests()
        {
            // Empties the database so keys start from a known point in every test. The literal
            // keys used below, such as 2 for the first row inserted into a table, depend on it.
            TestDb.Clear();
            // Another account (the first key, 2) beside the one the tests open.
            TestDb.Account("0", "Placeholder");
            // The street is not used by the popups listed here except the all-balances popup,
            // which shows it.
            m_Account = TestDb.Account("1001", "John Smith", street: "12 Oak Street");
        }

        public void Dispose()
        {
            m_Site.Dispose();
        }

        /// <summary>Opens the viewer of account 1001 from Lookup, runs its rule and goes to the window it opens.</summary>
        private Site Popup(string rule)
        {
            // Looks the account up by its number on Lookup. The page reached is the viewer, whose
            // URL and HTML are saved before the rule moves the site on.
            m_Site.OpenViewer("ebAccountNo", "1001");
            m_ViewerUrl = m_Site.Url;
            m_ViewerHtml = m_Site.Html;
            // Running the rule makes the viewer open a window, and OpenWindow goes to it. The
            // tests then read m_Site.Url as the popup's page, so after this call m_Site is on the
            // popup, not on the viewer.
            return m_Site.Rule(rule).OpenWindow();
        }

        private static object Exec(string sql, params object[] args)
        {
            return TestDb.Exec(sql, args);
        }

        /// <summary>
        /// Adds a bill type and returns its generated key, which Bill takes as its billType.
        /// </summary>
        private int BillType(string name)
        {
            return (int)Exec("INSERT INTO BillType (BillType) VALUES (@p0) RETURNING BillTypeKey", name);
        }

        /// <summary>
        /// Inserts a bill due 30 days after billDate with BillAmount = principal + penalty. For
        /// example, principal 90 and penalty 10 on 1 Jan 2026 give a due date of 31 Jan 2026 and an
        /// amount of 100. The delinquent date defaults to null, so a bill has none unless one is
        /// passed.
        /// </summary>
        private int Bill(int account, string number, int billType, DateTime billDate, decimal principal, decimal penalty = 0, DateTime? delinquent = null)
        {
            return (int)Exec("INSERT INTO Bill (Account, BillNumber, BillType, BillDate, DueDate, DelinquentDate, Principal, Penalty, BillAmount) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8) RETURNING BillKey",
                account, number, billType, billDate, billDate.AddDays(30), delinquent, principal, penalty, principal + penalty);
        }

        [Fact]
        public void BillsPopupListsTheAccountsBillsLatestFirstAndClosingRefreshesTheViewer()
        {
            int water = BillType("Water");
            // B1 is the older bill. B2, dated one month later, must come first in the grid.
            Bill(m_Account, "B1", water, new DateTime(2026, 1, 1), 90, 10);
            Bill(m_Account, "B2", water, new DateTime(2026, 2, 1), 50);
            // A bill on the placeholder account. It must not appear among account 1001's bills.
            Bill(2, "X1", water, new DateTime(2026, 3, 1), 999);

            Popup("OnClickViewBills");
            Assert.Contains("BillGridPopup.aspx", m_Site.Url);
            // Column 0 is the bill number. With the latest bill date first the order is B2, B1,
            // and X1 is absent.
            Assert.Equal(new[] { "B2", "B1" }, m_Site.Rows("grdBillLookup").Select(r => r[0]).ToArray());
            // Row 1 is B1 traced through Bill: due date 01/31/2026, an empty cell for the missing
            // delinquent date, penalty 10.00 and amount 90 + 10 = 100.00.
            Assert.Equal(new[] { "B1", "Water", "01/01/2026", "01/31/2026", "", "0.00", "10.00", "100.00", "" }, m_Site.Rows("grdBillLookup")[1]);
            // The popup carries the account number in an input.
            Assert.Contains("value=\"1001\"", m_Site.Html);

            // Zooming on the bill number of row 0 hands that bill over to the bill info viewer
            // applet.
            m_Site.Post("grdBillLookup", "zoom:0:gcBillNo");
            Assert.Contains("Welririx.Billing.BillInfoViewerApplet is not available", m_Site.Messages);

            // Changes B2's amount directly in the database while the popup is open. The viewer
            // should pick this up only once the popup has closed.
            Exec("UPDATE Bill SET BillAmount = 77 WHERE BillNumber = 'B2'");
            // Saves the popup's page so the test can return to it after visiting the viewer.
            string popupUrl = m_Site.Url, popupHtml = m_Site.Html;
            // Posting the saved viewer page while the popup is still open must not show the new
            // amount yet.
            m_Site.Back(m_ViewerUrl, m_ViewerHtml).Post();
            Assert.DoesNotContain("$77.00", m_Site.Html);
            // Back on the popup, the close rule renders script that closes the window.
            m_Site.Back(popupUrl, popupHtml).Rule("CloseModalView");
            Assert.Contains("window.close()", m_Site.Html);
            // After the close, a plain repost of the viewer shows the updated $77.00.
            m_Site.Back(m_ViewerUrl, m_ViewerHtml).Post();
            Assert.Contains("$77.00", m_Site.Html);
        }

        [Fact]
        public void AnAccountWithoutBillsGetsAnEmptyBillsGrid()
        {
            // With no bills seeded, the grid renders with no rows rather than failing.
            Popup("OnClickViewBills");
            Assert.Empty(m_Site.Rows("grdBillLookup"));
        }

        [Fact]
        public void PaymentsPopupListsThePaymentsThatAreNotVoided()
        {
            // Of the three payments only the first qualifies. The second is voided and the third
            // belongs to the placeholder account.
            Exec("INSERT INTO Payment (Account, Amount, ReceivedDateTime, Status, IsPosted) VALUES " +
                "(@p0, 25, '2026-03-01', 'Posted', true), (@p0, 5, '2026-03-02', 'Voided', false), (2, 9, '2026-03-03', 'Posted', true)", m_Account);

            Popup("OnViewAllPayments");
            // The single row's columns are the received date, the amount, the status and the
            // posted flag.
            Assert.Equal(new[] { new[] { "03/01/2026", "25.00", "Posted", "True" } }, m_Site.Rows("grdSearch").ToArray());
        }

        [Fact]
        public void LogsPopupListsTheLogsLatestFirstAndAddingHandsOverToTheLogApplet()
        {
            // The log type gets key 2, which every log below refers to.
            Exec("INSERT INTO LogType (Code, Description) VALUES ('N', 'Note')");
            // Two logs for the account one month apart, and one for the placeholder account that
            // must stay out.
            Exec("INSERT INTO Log (Account, Type, LogFromDate, LogToDate, Comments) VALUES " +
                "(@p0, 2, '2026-01-01', '2026-01-05', 'first'), (@p0, 2, '2026-02-01', '2026-02-05', 'second'), (2, 2, '2026-03-01', null, 'other')", m_Account);

            Popup("OnClickViewLogs");
            // Column 3 holds the comments. With the latest log date first the order is second,
            // then first.
            Assert.Equal(new[] { "second", "first" }, m_Site.Rows("grdDisplayLogs").Select(r => r[3]).ToArray());

            // Adding a log hands over to the log add applet.
            m_Site.Click("btAddLog");
            Assert.Contains("Welririx.Billing.LogAddApplet is not available", m_Site.Messages);
            // The grid still holds the same two rows after the handover.
            Assert.Equal(2, m_Site.Rows("grdDisplayLogs").Count);
        }

        [Fact]
        public void ServicesPopupListsActiveServicesFirstWithTheirMeter()
        {
            // The address shared by the active service's position and the meter.
            object address = Exec("INSERT INTO Address (Street) VALUES ('12 Oak St') RETURNING AddressKey");
            // With keys counted from 2, Water is definition 2 and options 2, and Refuse is
            // definition 3 with options 3.
            Exec("INSERT INTO ServiceDefinition (Service) VALUES ('Water'), ('Refuse')");
            Exec("INSERT INTO ServiceOptions (ServiceDefinition, AssetType) VALUES (2, 'Water'), (3, 'Undefined')");
            // These rows get keys 2 and 3. Service 2 is Refuse, stopped at the end of 2024.
            // Service 3 is Water, open since 2025 with no stop date.
            Exec("INSERT INTO AccountService (Account, ServiceOptions, StartDttm, StopDttm) VALUES " +
                "(@p0, 3, '2024-01-01', '2024-12-31'), (@p0, 2, '2025-01-01', null)", m_Account);
            // Puts service 3, Water, at position 1 of the address. The meter below sits at the
            // same address and position, and that match is what the Water row's meter column
            // shows.
            Exec("INSERT INTO AccountServicePosition (AccountService, Address, Position, StartDateTime) VALUES (3, @p0, 1, '2025-01-01')", address);
            Exec("INSERT INTO WaterMeter (ID, Address, Position) VALUES ('WM-77', @p0, 1)", address);

            Popup("OnClickViewServices");
            // The active Water service comes first, with its meter and an empty stop date. The
            // stopped Refuse service comes second, with no meter.
            Assert.Equal(new[] { new[] { "Water", "WM-77", "01/01/2025", "" }, new[] { "Refuse", "", "01/01/2024", "12/31/2024" } },
                m_Site.Rows("grdServiceLookup").ToArray());

            // Zooming the meter ID hands over to the water meter viewer.
            m_Site.Post("grdServiceLookup", "zoom:0:gcMeterID");
            Assert.Contains("Welririx.AssetManagement.Water.WaterMeterInfoViewerApplet is not available", m_Site.Messages);
        }

        [Fact]
        public void AlertsPopupListsTheAccountsAlertsAndTheUnresolvedAlertsOfItsResponsibleParties()
        {
            // The account alert definition gets key 2 and the identity alert definition gets key
            // 3.
            Exec("INSERT INTO AlertDefinition (Code, Text, Type) VALUES ('A', 'Dog on premises', 'Account'), ('I', 'Bad cheques', 'Identity')");
            Exec("INSERT INTO AccountAlert (Account, AlertDefinition, AccountAlertType, Comments) VALUES (@p0, 2, 'W', 'big dog')", m_Account);
            // Identity 2 is created here and made a responsible party of the account from
            // 2026-01-01 on the next line.
            Exec("INSERT INTO ContactIdentity (FirstName, LastName) VALUES ('John', 'Smith')");
            Exec("INSERT INTO ResponsiblePartyLog (Account, Identity, EffectiveDate) VALUES (@p0, 2, '2026-01-01')", m_Account);
            // Both alerts belong to identity 2 under definition 3. Only X is unresolved.
            Exec("INSERT INTO IdentityAlert (Identity, AlertDefinition, AlertType, EffectiveDate, IsResolved) VALUES " +
                "(2, 3, 'X', '2026-01-02', false), (2, 3, 'Y', '2026-01-03', true)");

            Popup("OnClickViewAccountAlerts");
            // The account's own alert row: the definition's text, alert type W, an empty cell,
            // then the comments.
            Assert.Equal(new[] { new[] { "Dog on premises", "W", "", "big dog" } }, m_Site.Rows("grdDisplayAlerts").ToArray());
            // Column 1 of the identity alerts holds the alert type. The resolved Y is left out.
            Assert.Equal(new[] { "X" }, m_Site.Rows("gdIdAlerts").Select(r => r[1]).ToArray());

            // Zooming an identity alert hands it to the edit identity alert applet.
            m_Site.Post("gdIdAlerts", "zoom:0:gcIdAlert");
            Assert.Contains("Welririx.Billing.EditIdentityAlertApplet is not available", m_Site.Messages);
        }

        [Fact]
        public void ResolvedServiceRequestsPopupListsTheAccountsResolvedRequests()
        {
            // Request type LEAK gets key 2.
            Exec("INSERT INTO ServiceRequestType (RequestType, RequestDescription) VALUES ('LEAK', 'Water leak')");
            // The requests get keys 2 to 5. Key 2 is resolved for the account, key 3 is
            // unresolved, key 4 is resolved on the placeholder account and key 5 is resolved for
            // the account.
            Exec("INSERT INTO ServiceRequest (RequestType, Account, ResolvedDateTime, IsResolved) VALUES " +
                "(2, @p0, '2026-04-01', 'Y'), (2, @p0, null, 'N'), (2, @p1, '2026-04-02', 'Y'), (2, @p0, '2026-04-03', 'Y')", m_Account, 2);

            Popup("OnClickViewResolvedSRs");
            // Only requests 2 and 5 qualify, listed in that order.
            Assert.Equal(new[] { "2", "5" }, m_Site.Rows("grdDisplayLogs").Select(r => r[0]).ToArray());
            // The row for request 5: key, type code, type description, an empty cell and its
            // resolved date.
            Assert.Equal(new[] { "5", "LEAK", "Water leak", "", "04/03/2026" }, m_Site.Rows("grdDisplayLogs")[1]);
        }

        [Fact]
        public void ResolvedServiceRequestsPopupListsARequestAtTheAccountsAddressThatNoAccountHolds()
        {
            object address = Exec("INSERT INTO Address (Street) VALUES ('12 Elm St') RETURNING AddressKey");
            // Gives account 1001 an address so the popup can also match requests by address.
            Exec("UPDATE Account SET Address = @p1 WHERE AccountKey = @p0", m_Account, address);
            Exec("INSERT INTO ServiceRequestType (RequestType) VALUES ('LEAK')");
            // One resolved request sits at the account's address with no account. The other has
            // neither an account nor an address, and must not show.
            Exec("INSERT INTO ServiceRequest (RequestType, Address, ResolvedDateTime, IsResolved) VALUES (2, @p0, '2026-04-01', 'Y'), (2, null, '2026-04-02', 'Y')", address);

            Popup("OnClickViewResolvedSRs");
            // Only the request at the address, key 2, is listed.
            Assert.Equal(new[] { "2" }, m_Site.Rows("grdDisplayLogs").Select(r => r[0]).ToArray());
        }

        [Fact]
        public void AServiceRequestKeyAtOrBelowTheMinimumOpensNothing()
        {
            Exec("INSERT INTO ServiceRequestType (RequestType) VALUES ('LEAK')");
            // An explicit key of 1 for this request, the case the test name calls at or below the
            // minimum.
            Exec("INSERT INTO ServiceRequest (ServiceRequestKey, RequestType, Account, IsResolved) VALUES (1, 2, @p0, 'Y')", m_Account);
            // The second request takes a generated key.
            Exec("INSERT INTO ServiceRequest (RequestType, Account, IsResolved) VALUES (2, @p0, 'Y')", m_Account);

            Popup("OnClickViewResolvedSRs");
            m_Site.Post("grdDisplayLogs", "zoom:0:gcServiceRequestNumber");
            // Zooming the key-1 row leaves no message at all, so nothing was opened.
            Assert.Equal("", m_Site.Messages);
            m_Site.Post("grdDisplayLogs", "zoom:1:gcServiceRequestNumber");
            // Zooming the second row does reach the service request viewer.
            Assert.Contains("Welririx.CRM.SRInfoViewerChildApplet is not available", m_Site.Messages);
        }

        [Fact]
        public void AllBalancesPopupShowsTheAccountAndTheBalancesOfItsBillTypesAndOfTheAccount()
        {
            // Water and Sewer bill types. Water's row comes first in the grid.
            int water = BillType("Water");
            int sewer = BillType("Sewer");
            // B1 has principal 90, penalty 10 and a delinquent date. B2 and B3 are dated today,
            // with no penalty and no delinquent date.
            Bill(m_Account, "B1", water, new DateTime(2026, 1, 1), 90, 10, new DateTime(2026, 2, 15));
            Bill(m_Account, "B2", water, DateTime.Today, 50);
            int b3 = Bill(m_Account, "B3", sewer, DateTime.Today, 30);
            // The placeholder account's bill stays out of every total.
            Bill(2, "X1", water, DateTime.Today, 999);
            Exec("INSERT INTO LineItemSetup (Code) VALUES ('W')");
            // A line item on B3 with 12 unpaid and a pending status of Dispute. The 12 shows only
            // in the Sewer row.
            Exec("INSERT INTO LineItem (Account, Bill, LineItemSetup, Amount, UnpaidAmount, PendingStatus) VALUES (@p0, @p1, 2, 30, 12, 'Dispute')", m_Account, b3);

            Popup("OnViewAllBalances");
            // Water holds 50 from B2, 90 and 10 from B1, and 150 in all. Sewer holds 30 from B3
            // plus the 12 in dispute. The last column runs on: 150, then 150 + 30 = 180.
            Assert.Equal(new[]
            {
                new[] { "Water", "50.00", "90.00", "10.00", "150.00", "0.00", "150.00" },
                new[] { "Sewer", "30.00", "0.00", "0.00", "30.00", "12.00", "180.00" }
            }, m_Site.Rows("gdBillTypeBalances").ToArray());
            // The popup also shows the account's street.
            Assert.Contains("12 Oak Street", m_Site.Html);

            // Switches the popup to its all-balances tab, which sums across bill types.
            m_Site.Rule("Rule_SwapAccountBalances", "tabAccountBalances", "tpAllBalances");
            // Current is B2 + B3 = 50 + 30 = 80. Delinquent is B1's 90 + 10 = 100. The total is
            // 180.
            Assert.Equal(new[] { "$80.00", "$100.00", "$180.00" }, new[] { m_Site.Value("ebActiveCurrent"), m_Site.Value("ebDelinquent"), m_Site.Value("ebActiveTotal") });
        }

        [Fact]
        public void TransactionsPopupListsTheAccountsTransactionsAndGroupsThemInItsSummary()
        {
            // Three transactions on the account, the first two at the same moment, and one on the
            // placeholder account.
            Exec("INSERT INTO AccountTransaction (Account, TransactionNumber, TransactionDateTime, TransactionType, Amount) VALUES " +
                "(@p0, 1, '2026-01-01 08:00', 'Bill', 100), (@p0, 2, '2026-01-01 08:00', 'Bill', 20), (@p0, 3, '2026-02-01 09:00', 'Payment', -50), " +
                "(2, 4, '2026-02-01', 'Bill', 7)", m_Account);

            Popup("OnViewAllAccountTransactions");
            Assert.Contains("/TransactionGridPopup.aspx", m_Site.Url);
            // Column 0 is the transaction number. Only the account's three rows appear.
            Assert.Equal(new[] { "1", "2", "3" }, m_Site.Rows("grdTransactions").Select(r => r[0]).ToArray());

            // The summary tab groups the transactions by type.
            m_Site.Rule("Rule_SwapTransactionSummary", "tabTransactionSummary", "tpAllTransactions");
            // Columns 0, 2 and 3 read as type, group total and running total. Bill is 100 + 20 =
            // 120, then Payment at -50 brings the running total to 70.
            Assert.Equal(new[] { new[] { "Bill", "120.00", "120.00" }, new[] { "Payment", "-50.00", "70.00" } },
                m_Site.Rows("gdTransactionsSum").Select(r => new[] { r[0], r[2], r[3] }).ToArray());
        }

        [Fact]
        public void TheDepositTypeOpensTheDepositTransactionsPage()
        {
            // One deposit transaction of 75 on the account.
            Exec("INSERT INTO DepositTransaction (Account, DepositTransactionNumber, TransactionDateTime, TransactionType, TransactionAmount) VALUES " +
                "(@p0, 10, '2026-01-05', 'Deposit', 75)", m_Account);

            Popup("OnViewAllDepositTransactions");
            // Deposit transactions open their own grid page, not the transactions one.
            Assert.Contains("/DepositTransactionGridPopup.aspx", m_Site.Url);
            Assert.Equal(new[] { new[] { "10", "01/05/2026", "Deposit", "75.00" } }, m_Site.Rows("gdDepositTransactions").ToArray());
        }
    }
}
