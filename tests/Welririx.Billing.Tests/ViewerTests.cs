/*
 * Tests the account viewer by driving a Site: opening the viewer from customer text, clicking
 * buttons and firing named rules, then checking its Html and Messages. Each test seeds an empty
 * database through TestDb. TestDb.Account returns the new account key, and RETURNING inserts
 * return theirs, so later rows can point at them. xUnit builds a new instance per test, so each
 * test gets its own Site and a freshly cleared database.
 */
using System;
using Xunit;

namespace Welririx.Billing.Tests
{
    /// <summary>The Account Information Viewer's summary, opened from Lookup Account.</summary>
    public class ViewerTests : IDisposable
    {
        /// <summary>
        /// Holds the page state across the OpenViewer, Click and Rule calls within one test.
        /// </summary>
        private readonly Site m_Site = new Site();

        public ViewerTests()
        {
            // Clearing first keeps counts such as "2 found" limited to the rows this test inserts.
            TestDb.Clear();
        }

        public void Dispose()
        {
            // Releases the Site after each test, since xUnit calls Dispose on IDisposable test
            // classes.
            m_Site.Dispose();
        }

        /// <summary>Opens the viewer on the first account that Lookup finds for the customer text.</summary>
        private void OpenViewer(string customer)
        {
            // Fills the ebCustomer lookup field with the given text.
            m_Site.OpenViewer("ebCustomer", customer);
        }

        [Fact]
        public void SummaryShowsTheAccountItsBillPaymentAlertAndLog()
        {
            int account = TestDb.Account("1001", "John Smith", street: "12 Oak Street");
            TestDb.Exec("UPDATE Account SET OpenDate = '2025-01-05' WHERE AccountKey = @p0", account);
            // The key returned here is passed as @p1, so the bill refers to this bill type.
            object billType = TestDb.Exec("INSERT INTO BillType (BillType) VALUES ('Water') RETURNING BillTypeKey");
            TestDb.Exec("INSERT INTO Bill (Account, BillNumber, BillType, BillDate, DueDate, BillAmount, Principal) " +
                "VALUES (@p0, 'B-77', @p1, '2026-11-01', '2026-11-30', 120.50, 120.50)", account, billType);
            TestDb.Exec("INSERT INTO Payment (Account, Amount, ReceivedDateTime, IsPosted) VALUES (@p0, 50, '2026-11-15', true)", account);
            object alert = TestDb.Exec("INSERT INTO AlertDefinition (Code, Text, Type) VALUES ('DOG', 'Beware of dog', 'Account') RETURNING AlertDefinitionKey");
            TestDb.Exec("INSERT INTO AccountAlert (Account, AlertDefinition, AppendedAlertText) VALUES (@p0, @p1, 'at gate')", account, alert);
            object logType = TestDb.Exec("INSERT INTO LogType (Code, Description) VALUES ('CALL', 'Phone call') RETURNING LogTypeKey");
            TestDb.Exec("INSERT INTO Log (Account, Type, LogFromDate, Comments) VALUES (@p0, @p1, '2026-12-01', 'Called about bill')", account, logType);

            OpenViewer("smith");

            Assert.Contains(">Account 1001<", m_Site.Html);
            // The OpenDate stored as 2025-01-05 is expected to display as 01/05/2025.
            Assert.Contains("Account opened 01/05/2025", m_Site.Html);
            Assert.Contains("$120.50", m_Site.Html);
            // The posted payment of 50 is expected to be formatted as $50.00.
            Assert.Contains("$50.00", m_Site.Html);
            Assert.Contains("Beware of dog", m_Site.Html);
            Assert.Contains("Called about bill", m_Site.Html);
            // The sections after the alerts take their colors in order from the first position.
            Assert.Contains("wx-green\"><img src=\"/Images/accounts\" alt=\"\" /> Account</h3>", m_Site.Html);
        }

        [Fact]
        public void SearchInTheViewerThenNextAndPreviousStopAtTheEndsAndClearEmpties()
        {
            // The key returned by Account feeds the UPDATE, giving the two accounts different open
            // dates.
            TestDb.Exec("UPDATE Account SET OpenDate = '2025-01-05' WHERE AccountKey = @p0", TestDb.Account("1001", "John Smith"));
            TestDb.Exec("UPDATE Account SET OpenDate = '2025-02-01' WHERE AccountKey = @p0", TestDb.Account("1002", "Jane Smith", street: "2 Elm Road"));
            OpenViewer("john");

            // The search shows the latest opened active account, the last of the two.
            m_Site.Click("button1", "ebAccountNo", "100%");
            // The pattern 100% matches both 1001 and 1002, so two accounts are found. The
            // 2025-02-01 open date shows that 1002 is displayed.
            Assert.Contains("SEARCH FOR ACCOUNTS (2 found)", m_Site.Html);
            Assert.Contains("Account opened 02/01/2025", m_Site.Html);
            Assert.Contains("not available in this program", m_Site.Messages);

            // From the second of two results, Next only alerts. Previous then moves to 1001 as "1
            // of 2", and a second Previous only alerts.
            m_Site.Rule("OnViewNext");
            Assert.Contains("alert('This is the last account of the search.')", m_Site.Html);
            m_Site.Rule("OnViewPrevious");
            Assert.Contains("Account 1001 (1 of 2)", m_Site.Html);
            m_Site.Rule("OnViewPrevious");
            Assert.Contains("alert('This is the first account of the search.')", m_Site.Html);

            // Clear removes the account from the page and resets the search title without a count.
            m_Site.Rule("OnClear");
            Assert.DoesNotContain("Account opened", m_Site.Html);
            Assert.Contains("wxSetTitle('GBSearch','SEARCH FOR ACCOUNTS')", m_Site.Html);
        }

        [Fact]
        public void ASearchAfterClearThatMatchesNothingSaysSo()
        {
            TestDb.Account("1001", "John Smith");
            OpenViewer("john");

            m_Site.Rule("OnClear");
            // After Clear, the pattern 9999 matches neither account, which gives the empty message
            // and "0 found".
            m_Site.Click("button1", "ebAccountNo", "9999");
            Assert.Contains("No account matches the search.", m_Site.Html);
            Assert.Contains("SEARCH FOR ACCOUNTS (0 found)", m_Site.Html);
        }

        [Fact]
        public void BalancesSplitTheUnpaidBillsByTheirDelinquentDate()
        {
            int account = TestDb.Account("1001", "John Smith");
            object billType = TestDb.Exec("INSERT INTO BillType (BillType) VALUES ('Water') RETURNING BillTypeKey");
            string bill = "INSERT INTO Bill (Account, BillType, BillDate, DueDate, DelinquentDate, BillAmount, Principal, PRPayment) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p5, @p6)";
            // Worked example: this bill has 100 billed and -70 paid, leaving 30. Its delinquent
            // date was 20 days ago, so the 30 counts as delinquent.
            TestDb.Exec(bill, account, billType, DateTime.Today.AddDays(-60), DateTime.Today.AddDays(-30), DateTime.Today.AddDays(-20), 100m, -70m);
            // past due, but still in its grace period: current
            TestDb.Exec(bill, account, billType, DateTime.Today.AddDays(-20), DateTime.Today.AddDays(-10), DateTime.Today.AddDays(10), 20m, 0m);

            OpenViewer("john");

            // The second bill's 20 is current because its delinquent date is 10 days ahead, so the
            // total is 20 + 30 = 50.
            Assert.Matches("ebCurrentBalance\"[^>]*>\\$20\\.00<", m_Site.Html);
            Assert.Matches("ebDelinqBalance\"[^>]*>\\$30\\.00<", m_Site.Html);
            Assert.Matches("ebTotalBalance\"[^>]*>\\$50\\.00<", m_Site.Html);
        }

        [Fact]
        public void AClosedAccountSaysWhenItClosed()
        {
            TestDb.Exec("UPDATE Account SET Occupant = 'Owner', CloseDate = '2026-06-30' WHERE AccountKey = @p0", TestDb.Account("1001", "John Smith", status: "C"));
            // Both accounts share the same CloseDate, so the asserts below show that the status, C
            // or A, decides whether the closing line appears.
            TestDb.Exec("UPDATE Account SET Occupant = 'Owner', CloseDate = '2026-06-30' WHERE AccountKey = @p0", TestDb.Account("2001", "Bob Jones", status: "A"));

            OpenViewer("john");
            Assert.Contains("Account closed 06/30/2026", m_Site.Html);
            OpenViewer("bob");
            Assert.DoesNotContain("Account closed", m_Site.Html);
        }

        [Fact]
        public void ALinkOfTheSummaryCallsItsRuleUpToAnAppletThatIsNotInThisProgram()
        {
            TestDb.Account("1001", "John Smith");
            OpenViewer("john");

            // Fires the add-alert rule with an empty argument and the btAddAlert id. The result is
            // checked in Messages, which names the applet class that is unavailable.
            m_Site.Rule("OnClickAddAlert", "", "btAddAlert");
            Assert.Contains("Welririx.Billing.AddAlertApplet is not available", m_Site.Messages);
        }
    }
}
