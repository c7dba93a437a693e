/*
 * Exercises the Account Information Viewer's tabs through the test site. Each test seeds an
 * account and related rows, opens the viewer from Lookup by customer name, switches to a tab with
 * its swap rule, then runs rules or posts and checks the page and the database. OpenTab is
 * OpenViewer followed by the tab's Rule_swp rule. Several tests run that rule again after an
 * action to see the tab redrawn from saved data. Others post the page again with no event to check
 * that what a tab hid, showed or relabelled holds across a postback. The last test builds a
 * BarChart directly and reads its HTML.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.Billing.Tests
{
    /// <summary>The tabs of the Account Information Viewer, opened from Lookup Account.</summary>
    public class ViewerTabsTests : IDisposable
    {
        /// <summary>
        /// One site per test instance, released by Dispose. xUnit builds a new instance for each
        /// test.
        /// </summary>
        private readonly Site m_Site = new Site();

        public ViewerTabsTests()
        {
            // Every test starts from an empty database and creates its own accounts.
            TestDb.Clear();
        }

        public void Dispose()
        {
            m_Site.Dispose();
        }

        private void OpenViewer(string customer)
        {
            // Looks the account up by customer name. The tests pass lower-case names such as
            // "smith" and expect that account's viewer.
            m_Site.OpenViewer("ebCustomer", customer);
        }

        private void OpenTab(string customer, string tab)
        {
            OpenViewer(customer);
            // Runs the tab's swap rule. For example, "Profile" gives Rule_swpProfile on tbProfile
            // within tpAccountInfo.
            m_Site.Rule("Rule_swp" + tab, "tb" + tab, "tpAccountInfo");
        }

        [Fact]
        public void ProfileTabShowsTheAccountFields()
        {
            int account = TestDb.Account("1001", "John Smith");
            // Profile fields whose values the page must show.
            TestDb.Exec("UPDATE Account SET LegacyAccountNumber = 'L-77', BillPrintException = 'HOLD', AccountGroup = 'North' WHERE AccountKey = @p0", account);
            // A contact identity, its contact, and the account link marking it as responsible
            // party.
            object identity = TestDb.Exec("INSERT INTO ContactIdentity (FirstName, LastName) VALUES ('Mary', 'Jones') RETURNING ContactIdentityKey");
            object contact = TestDb.Exec("INSERT INTO Contact (Identity) VALUES (@p0) RETURNING ContactKey", identity);
            TestDb.Exec("INSERT INTO AccountContact (Account, Contact, Identity, IsResponsibleParty) VALUES (@p0, @p1, @p2, true)", account, contact, identity);
            // A responsible party row with its own name text.
            TestDb.Exec("INSERT INTO ResponsibleParty (Account, EffectiveDate, ResponsibleParty) VALUES (@p0, '2025-03-01', 'Mary Jones')", account);

            OpenTab("smith", "Profile");

            // No messages means the tab was filled without errors.
            Assert.Equal("", m_Site.Messages);
            Assert.Contains("L-77", m_Site.Html);
            Assert.Contains("North", m_Site.Html);
            Assert.Contains("Jones", m_Site.Html);
        }

        [Fact]
        public void ProfileTabAccountGroupShowsTheBillingStatusItsDateAndTheOccupant()
        {
            // The billing status and its date are passed to TestDb.Account.
            int account = TestDb.Account("1001", "John Smith", billingStatus: "B", billingStatusDate: new DateTime(2026, 3, 4));
            TestDb.Exec("UPDATE Account SET Occupant = 'Ann Lee' WHERE AccountKey = @p0", account);

            OpenTab("smith", "Profile");

            Assert.Equal("B", m_Site.Value("ebBillingStatus"));
            // ToShortDateString uses the current culture, so the expected text follows the culture
            // the page was drawn in.
            Assert.Equal(new DateTime(2026, 3, 4).ToShortDateString(), m_Site.Value("ebBillingStatusDate"));
            Assert.Equal("Ann Lee", m_Site.Value("ebOccupant"));
        }

        [Fact]
        public void ProfileTabListsTheExternalAccountsUnderTheirHeadersOrSaysThereAreNone()
        {
            int account = TestDb.Account("1001", "John Smith");
            TestDb.Account("2001", "Bob Jones");
            // Two external accounts for account 1001. Account 2001 has none.
            TestDb.Exec("INSERT INTO ExternalAccount (Account, ExternalAccountNo, ExternalAccountType, Comments) " +
                "VALUES (@p0, 'EX-1', 'Gas', 'first'), (@p0, 'EX-2', 'Power', 'second')", account);

            OpenTab("smith", "Profile");
            // The grid's three column headers, in this order.
            Assert.Matches(">External Account #</th><th[^>]*>Type</th><th[^>]*>Comments</th>", m_Site.Html);
            // Each row's cells are joined with "|". EX-2 is listed before EX-1.
            Assert.Equal(new[] { "EX-2|Power|second", "EX-1|Gas|first" }, m_Site.Rows("gdExternalAccounts").Select(r => string.Join("|", r)));

            // The second account's profile shows the empty-grid text instead of rows.
            OpenTab("jones", "Profile");
            Assert.Contains(">No Information</td>", m_Site.Html);
        }

        [Fact]
        public void MaintenanceTabTogglesSendBillsAndSavesIt()
        {
            int account = TestDb.Account("1001", "John Smith");
            OpenTab("smith", "Maintenance");
            // An account that sends bills offers the "Do not send bills" link.
            Assert.Contains(">Do not send bills<", m_Site.Html);
            // Starting a new service is refused with an alert for this account.
            m_Site.Post("ttStartNewServiceLink_0", "click");
            Assert.Contains("alert('A new service can be added only to an open or transfer account.')", m_Site.Html);

            // The toggle writes to the database at once.
            m_Site.Rule("OnClickToggleSendBillsFlag");

            // The flag is stored as 'Y'.
            Assert.Equal("Y", TestDb.Exec("SELECT DoNotSendBills FROM Account WHERE AccountKey = @p0", account));
            // Switching to the tab again redraws it, and the link now reads "Send bills".
            m_Site.Rule("Rule_swpMaintenance", "tbMaintenance", "tpAccountInfo");
            Assert.Contains(">Send bills<", m_Site.Html);
        }

        [Fact]
        public void MaintenanceTabKeepsWhatItsFillHidOrRelabelledAfterAPlainPostAndAnsweringPenalize()
        {
            // Flag B together with the ShowBankruptcy switch makes the maintenance tab show "View
            // bankruptcy".
            TestDb.Account("1001", "John Smith", flags: "B");
            TestDb.Exec("INSERT INTO FeatureSwitch (Name, IsActivated) VALUES ('ShowBankruptcy', true)");
            OpenTab("smith", "Maintenance");
            Assert.Contains(">View bankruptcy<", m_Site.Html);

            // A plain postback with no event.
            m_Site.Post();
            // Penalize asks for confirmation first.
            m_Site.Post("ttPenalizeAccount_0", "click");
            Assert.Contains("confirm('Run a penalty assessment on this account now?')", m_Site.Html);
            // Answers No through the confirm rule, so no assessment runs.
            m_Site.Rule("OnConfirmPenalize", "No");

            // After both postbacks the label still reads "View bankruptcy".
            Assert.Contains(">View bankruptcy<", m_Site.Html);
            // The add service, edit custom tab and collections exempt links stay hidden.
            Assert.DoesNotContain(">Add service<", m_Site.Html);
            Assert.DoesNotContain(">Edit custom tab<", m_Site.Html);
            Assert.DoesNotContain("collections exempt<", m_Site.Html);
        }

        [Fact]
        public void ViewBankruptcyOfABankruptAccountOpensItsBankruptcy()
        {
            int account = TestDb.Account("1001", "John Smith", flags: "B");
            TestDb.Exec("INSERT INTO FeatureSwitch (Name, IsActivated) VALUES ('ShowBankruptcy', true)");
            // A bankruptcy record for the link to open.
            TestDb.Exec("INSERT INTO Bankruptcy (Account, BankruptcyNumber) VALUES (@p0, 'BK-1')", account);
            OpenTab("smith", "Maintenance");

            // Clicking View bankruptcy hands over to the bankruptcy viewer.
            m_Site.Post("ttRecordBankruptcy_1", "click");

            Assert.Contains("Welririx.Billing.BankruptcyInfoViewerApplet is not available", m_Site.Messages);
        }

        [Fact]
        public void EditCustomTabReportsABadDateAndSavesNothing()
        {
            int account = TestDb.Account("1001", "John Smith");
            TestDb.Exec("UPDATE Account SET Occupant = 'Tenant A' WHERE AccountKey = @p0", account);
            // Marks the custom tab visible so the maintenance tab offers its edit link.
            TestDb.Exec("INSERT INTO MAPCustomTabSetup (IsVisible) VALUES (true)");
            OpenTab("smith", "Maintenance");

            // Saves from the edit custom tab window with an unreadable date and a new occupant in
            // the same post.
            m_Site.Post("ttEditCustomTab_0", "click").OpenWindow().Click("btSave", "ebInitiatedDate", "notadate", "ebOccupant", "Tenant B");

            // The date error names the field and the text entered.
            Assert.Contains("InitiatedDateTime does not hold a valid value (\"notadate\")", m_Site.Messages);
            // The window stays open.
            Assert.DoesNotContain("window.close()", m_Site.Html);
            // The occupant change is not written either, so the save is all or nothing.
            Assert.Equal("Tenant A", TestDb.Exec("SELECT Occupant FROM Account WHERE AccountKey = @p0", account));
        }

        [Fact]
        public void MaintenanceTabUnlinksTheTransferredToAccountOnYes()
        {
            int to = TestDb.Account("2002", "Jane Doe");
            int account = TestDb.Account("1001", "John Smith");
            // Links account 1001 to account 2002 as the account it was transferred to.
            TestDb.Exec("UPDATE Account SET TransferredTo = @p0 WHERE AccountKey = @p1", to, account);
            OpenTab("smith", "Maintenance");

            // Unlinking asks first, and the question shows the linked account's number.
            m_Site.Rule("OnClickUnlinkTransferredToAccount");
            Assert.Contains("2002", m_Site.Html);
            // Answering Yes clears the link.
            m_Site.Rule("OnConfirmUnlinkTransferredAccounts", "Yes");

            // TransferredTo is now null.
            Assert.Equal(DBNull.Value, TestDb.Exec("SELECT TransferredTo FROM Account WHERE AccountKey = @p0", account));
        }

        [Fact]
        public void AssignWindowSavesTheAssigneeAndResponsibilityAndTheViewerShowsThem()
        {
            // Two employees. The first is assigned to the account below.
            object first = TestDb.Exec("INSERT INTO Employee (EmployeeID, Name) VALUES ('E1', 'Ann Lee') RETURNING EmployeeKey");
            object second = TestDb.Exec("INSERT INTO Employee (EmployeeID, Name) VALUES ('E2', 'Bob Ray') RETURNING EmployeeKey");
            int account = TestDb.Account("1001", "John Smith");
            TestDb.Exec("UPDATE Account SET AssignedTo = @p0 WHERE AccountKey = @p1", first, account);
            OpenViewer("smith");
            // The viewer's header names the assignee.
            Assert.Contains("Assigned to Ann Lee", m_Site.Html);

            // The assign rule opens a window, and the viewer is saved before going there.
            m_Site.Rule("OnClickAssignResponsibility");
            string viewerUrl = m_Site.Url, viewerHtml = m_Site.Html;
            m_Site.OpenWindow();
            Assert.Contains("AccountInformationViewerAssign.aspx", m_Site.Url);
            // The drop-down takes the employee's key, and the responsibility is typed in.
            m_Site.Click("btSave", "ddAssignedTo", second.ToString(), "ebResponsibility", "Billing");
            Assert.Contains("window.close()", m_Site.Html);

            // Both the assignee and the responsibility are saved.
            Assert.Equal(second, TestDb.Exec("SELECT AssignedTo FROM Account WHERE AccountKey = @p0", account));
            Assert.Equal("Billing", TestDb.Exec("SELECT Responsibility FROM Account WHERE AccountKey = @p0", account));
            // Reposting the saved viewer shows the responsibility followed by the new assignee.
            m_Site.Back(viewerUrl, viewerHtml).Post();
            Assert.Contains("Billing, assigned to Bob Ray", m_Site.Html);
        }

        [Fact]
        public void AssignWindowCancelSavesNothingAndLeavesTheViewerOpen()
        {
            object employee = TestDb.Exec("INSERT INTO Employee (EmployeeID, Name) VALUES ('E1', 'Ann Lee') RETURNING EmployeeKey");
            int account = TestDb.Account("1001", "John Smith");
            TestDb.Exec("UPDATE Account SET AssignedTo = @p0 WHERE AccountKey = @p1", employee, account);
            OpenViewer("smith");
            m_Site.Rule("OnClickAssignResponsibility");
            string viewerUrl = m_Site.Url, viewerHtml = m_Site.Html;

            // Cancels with a responsibility typed in.
            m_Site.OpenWindow().Click("btCancel", "ebResponsibility", "Billing");

            // Cancel also closes the window.
            Assert.Contains("window.close()", m_Site.Html);
            // Responsibility stays null.
            Assert.Equal(DBNull.Value, TestDb.Exec("SELECT Responsibility FROM Account WHERE AccountKey = @p0", account));
            // The viewer shows no error and still names the old assignee.
            m_Site.Back(viewerUrl, viewerHtml).Post();
            Assert.Equal("", m_Site.Messages);
            Assert.Contains("Assigned to Ann Lee", m_Site.Html);
        }

        [Fact]
        public void DelinquencyTabIncrementsTheChosenDelinquency()
        {
            // Flag D marks the account as delinquent.
            int account = TestDb.Account("1001", "John Smith", flags: "D");
            // Two milestones: NOTICE at level 1 and SHUTOFF at level 2.
            object first = TestDb.Exec("INSERT INTO DelinquencyMilestone (Code, Level, DaysDue) VALUES ('NOTICE', 1, 10) RETURNING DelinquencyMilestoneKey");
            object second = TestDb.Exec("INSERT INTO DelinquencyMilestone (Code, Level, DaysDue) VALUES ('SHUTOFF', 2, 5) RETURNING DelinquencyMilestoneKey");
            object billType = TestDb.Exec("INSERT INTO BillType (BillType) VALUES ('Water') RETURNING BillTypeKey");
            // The delinquency starts at NOTICE.
            object delinquency = TestDb.Exec("INSERT INTO AccountDelinquency (Account, BillType, Milestone, DelinquencyEntryDate, DelinquencyEntryAmount) " +
                "VALUES (@p0, @p1, @p2, '2026-11-01', 80) RETURNING AccountDelinquencyKey", account, billType, first);
            OpenTab("smith", "Delinquency");
            Assert.Contains("NOTICE", m_Site.Html);

            // Posts the increment action with grid row 0 chosen through gdAccountDelinquency$sel.
            m_Site.Post("wxrule", "OnClickIncrementDelinquencyAction||action_Delinquency", "gdAccountDelinquency$sel", "0");

            // The row moves to the next level's milestone, SHUTOFF.
            Assert.Equal(second, TestDb.Exec("SELECT Milestone FROM AccountDelinquency WHERE AccountDelinquencyKey = @p0", delinquency));
        }

        [Fact]
        public void MaintenanceTabDelinquencyLinkOpensTheDelinquencyTabWithItsActions()
        {
            int account = TestDb.Account("1001", "John Smith", flags: "D");
            object milestone = TestDb.Exec("INSERT INTO DelinquencyMilestone (Code, Level, DaysDue) VALUES ('NOTICE', 1, 10) RETURNING DelinquencyMilestoneKey");
            TestDb.Exec("INSERT INTO AccountDelinquency (Account, Milestone, DelinquencyEntryDate) VALUES (@p0, @p1, '2026-11-01')", account, milestone);
            OpenTab("smith", "Maintenance");

            // Reads the rule argument out of the decrement link's __doPostBack call, so the test
            // posts exactly what the link would.
            string link = Regex.Match(m_Site.Html, "ttDecrementDelinquencyLink_0\"><a href=\"javascript:__doPostBack\\('wxrule','([^']*)'\\)").Groups[1].Value;
            // Posting it lands on the delinquency tab with no messages.
            m_Site.Post("wxrule", link);

            Assert.Equal("", m_Site.Messages);
            // The tab shows NOTICE and its Decrement Delinquency action.
            Assert.Contains("NOTICE", m_Site.Html);
            Assert.Contains(">Decrement Delinquency<", m_Site.Html);
        }

        [Fact]
        public void DelinquencyActionWithoutAChosenRowIsRefused()
        {
            int account = TestDb.Account("1001", "John Smith", flags: "D");
            object first = TestDb.Exec("INSERT INTO DelinquencyMilestone (Code, Level, DaysDue) VALUES ('NOTICE', 1, 10) RETURNING DelinquencyMilestoneKey");
            TestDb.Exec("INSERT INTO AccountDelinquency (Account, Milestone, DelinquencyEntryDate) VALUES (@p0, @p1, '2026-11-01')", account, first);
            OpenTab("smith", "Delinquency");

            // Runs the hold action with an empty argument and no row chosen.
            m_Site.Rule("OnClickHoldDelinquencyAction", "", "action_Delinquency");

            // The action is refused with a request to pick a row.
            Assert.Contains("Select an item first.", m_Site.Html);
            // IsInHold stays false.
            Assert.Equal(false, TestDb.Exec("SELECT IsInHold FROM AccountDelinquency"));
        }
            [Fact]
        public void CustomTabShowsTheAccountReadOnlyAndEditCustomTabSavesItAndItsAddedFields()
        {
            int account = TestDb.Account("1001", "John Smith");
            TestDb.Exec("UPDATE Account SET Occupant = 'Tenant A' WHERE AccountKey = @p0", account);
            // Adds a field captioned Group to the edit custom tab page, bound to the account
            // group's code. The popup later fills it as ebExtension0.
            TestDb.Exec("INSERT INTO AgencyPageExtension (Page, TabControl, Caption, Bind) " +
                "VALUES ('~/Billing/EditCustomTab.aspx', 'gaRecordBankruptcy', 'Group', 'ViewAccount.AccountGroup.Code')");
            OpenTab("smith", "Custom");
            // The custom tab shows the occupant in a disabled input.
            Assert.Equal("Tenant A", m_Site.Value("ebOccupant"));
            Assert.Matches("<input[^>]*ebOccupant\"[^>]*disabled", m_Site.Html);
            // Saves a maintenance toggle while the custom tab's data is loaded.
            m_Site.Rule("Rule_swpMaintenance", "tbMaintenance", "tpAccountInfo");
            m_Site.Rule("OnClickToggleSendBillsFlag");
            // Status and Occupant keep their values, so the read-only custom tab writes nothing
            // back.
            Assert.Equal("A", TestDb.Exec("SELECT Status FROM Account WHERE AccountKey = @p0", account));
            Assert.Equal("Tenant A", TestDb.Exec("SELECT Occupant FROM Account WHERE AccountKey = @p0", account));

            // The edit rule opens EditCustomTab.aspx in a window, and the viewer is saved first.
            m_Site.Rule("OnClickEditCustomTab");
            string viewerUrl = m_Site.Url, viewerHtml = m_Site.Html;
            m_Site.OpenWindow();
            Assert.Contains("EditCustomTab.aspx", m_Site.Url);
            // The popup shows the account number and the added field's label.
            Assert.Equal("1001", m_Site.Value("ebAccountNo"));
            Assert.Contains(">Group</label>", m_Site.Html);
            // Changes the occupant and types North into the added field.
            m_Site.Click("btSave", "ebOccupant", "Tenant B", "ebExtension0", "North");
            Assert.Contains("window.close()", m_Site.Html);

            // The occupant and the account group are saved. The account number is untouched.
            Assert.Equal("Tenant B", TestDb.Exec("SELECT Occupant FROM Account WHERE AccountKey = @p0", account));
            Assert.Equal("North", TestDb.Exec("SELECT AccountGroup FROM Account WHERE AccountKey = @p0", account));
            Assert.Equal("1001", TestDb.Exec("SELECT Number FROM Account WHERE AccountKey = @p0", account));
            // Reposting the saved viewer shows the new occupant.
            m_Site.Back(viewerUrl, viewerHtml).Post();
            Assert.Equal("Tenant B", m_Site.Value("ebOccupant"));
        }
            [Fact]
        public void TransactionsTabShowsTheBillsPaymentChargesTransactionsTradeWasteAndRefundsAndStaysAfterAPostback()
        {
            int account = TestDb.Account("1001", "John Smith");
            // Seeds one of each row the tab lists: a one-off charge, trade waste, a refund, a bill
            // and a payment.
            object setup = TestDb.Exec("INSERT INTO LineItemSetup (Code, Description) VALUES ('RECON', 'Reconnection fee') RETURNING LineItemSetupKey");
            TestDb.Exec("INSERT INTO OneoffCharge (Account, LineItemSetup, Amount, Quantity, ChargedBy, ChargedDateTime) VALUES (@p0, @p1, 35, 1, 'clerk', '2026-11-20')", account, setup);
            TestDb.Exec("INSERT INTO AccountTradeWaste (Account) VALUES (@p0)", account);
            TestDb.Exec("INSERT INTO Refund (Account, RefundAmount, Status, StatusDateTime) VALUES (@p0, 40, 'Approved', '2026-11-25')", account);
            TestDb.Exec("INSERT INTO Bill (Account, BillNumber, BillDate, DueDate, BillAmount, Principal) VALUES (@p0, 'B-77', '2026-11-01', '2026-11-30', 120.50, 120.50)", account);
            TestDb.Exec("INSERT INTO Payment (Account, Amount, ReceivedDateTime, IsPosted) VALUES (@p0, 50, '2026-11-15', true)", account);
            OpenTab("smith", "Transactions");

            // The bill and payment amounts are shown as currency.
            Assert.Equal("$120.50", m_Site.Value("ebCurrentBillBillAmount"));
            Assert.Equal("$50.00", m_Site.Value("ebPaymentAmount"));

            // The first three refund columns are amount, status and status date.
            Assert.Equal(new[] { "40.00", "Approved", "11/25/2026" }, m_Site.Rows("grdRefunds").Single().Take(3).ToArray());

            Assert.Contains("RECON", m_Site.Html);
            Assert.Contains(">View all transactions<", m_Site.Html);
            Assert.Contains(">View all deposit transactions<", m_Site.Html);
            Assert.Contains(">View all trade wastes<", m_Site.Html);
            // After a plain postback the "View all" links are still offered.
            m_Site.Post();
            Assert.Contains(">View all transactions<", m_Site.Html);
            Assert.Contains(">View all trade wastes<", m_Site.Html);
        }

        [Fact]
        public void TransactionsTabExpandsTheOneOffAndDepositChargeDetails()
        {
            int account = TestDb.Account("1001", "John Smith");
            object setup = TestDb.Exec("INSERT INTO LineItemSetup (Code, Description) VALUES ('RECON', 'Reconnection fee') RETURNING LineItemSetupKey");
            object deposit = TestDb.Exec("INSERT INTO LineItemSetup (Code, Description) VALUES ('DEP', 'Security deposit') RETURNING LineItemSetupKey");
            TestDb.Exec("INSERT INTO OneoffCharge (Account, LineItemSetup, Amount, Quantity, ChargedBy, ChargedDateTime) VALUES (@p0, @p1, 35, 1, 'clerk', '2026-11-20')", account, setup);
            TestDb.Exec("INSERT INTO DepositCharge (Account, LineItemSetup, Amount, ChargedBy, ChargedDateTime) VALUES (@p0, @p1, 150, 'clerk', '2026-11-21')", account, deposit);
            OpenTab("smith", "Transactions");

            // Each show/hide rule fills its detail grid. The first four columns are code,
            // description, charged by and date.
            m_Site.Rule("OnClickShowHideOneoffChargesGrid");
            Assert.Equal(new[] { "RECON", "Reconnection fee", "clerk", "11/20/2026" }, m_Site.Rows("uccDetailOneoffCharge__ctl0_grdServiceCharge").Single().Take(4).ToArray());
            m_Site.Rule("OnClickShowHideDepositChargesGrid");
            Assert.Equal(new[] { "DEP", "Security deposit", "clerk", "11/21/2026" }, m_Site.Rows("grdDepositCharge").Single().Take(4).ToArray());
        }

        [Fact]
        public void TransactionsTabSummarizesFiveOneOffChargesAndItsReviewAllLinkOpensThemAll()
        {
            int account = TestDb.Account("1001", "John Smith");
            object setup = TestDb.Exec("INSERT INTO LineItemSetup (Code, Description) VALUES ('RECON', 'Reconnection fee') RETURNING LineItemSetupKey");
            // Six one-off charges of 5, 10, 15, 20, 25 and 30, dated 1 to 6 November 2026.
            for (int day = 1; day <= 6; day++)
                TestDb.Exec("INSERT INTO OneoffCharge (Account, LineItemSetup, Amount, Quantity, ChargedBy, ChargedDateTime) VALUES (@p0, @p1, @p2, 1, 'clerk', @p3)", account, setup, 5 * day, new DateTime(2026, 11, day));
            OpenTab("smith", "Transactions");

            // The summary shows five amount labels, counted by ids ending in _lblAmount plus one
            // digit, not six.
            Assert.Equal(5, System.Text.RegularExpressions.Regex.Matches(m_Site.Html, "_lblAmount\\d\"").Count);
            // "Review all" lists all six in the detail grid.
            m_Site.Post("lblReviewAllOneoffCharges", "click");
            Assert.Equal(6, m_Site.Rows("uccDetailOneoffCharge__ctl0_grdServiceCharge").Count);
        }

        [Fact]
        public void ProfileTabShowsItsContentAgainAfterTheSummaryTab()
        {
            int account = TestDb.Account("1001", "John Smith");
            TestDb.Exec("UPDATE Account SET LegacyAccountNumber = 'L-77' WHERE AccountKey = @p0", account);
            OpenTab("smith", "Profile");
            // The Summary tab's rule is Rule_swpStatus on tbSummary. The names differ, so it is
            // called directly rather than through OpenTab.
            m_Site.Rule("Rule_swpStatus", "tbSummary", "tpAccountInfo");

            // Back on the profile, its content and its review link show again without errors.
            m_Site.Rule("Rule_swpProfile", "tbProfile", "tpAccountInfo");
            Assert.Equal("", m_Site.Messages);
            Assert.Contains("L-77", m_Site.Html);
            Assert.Contains(">Review all account details<", m_Site.Html);
        }

        [Fact]
        public void ProfileReviewOpensTheAccountFieldsAndTheSecondClickSavesThem()
        {
            int account = TestDb.Account("1001", "John Smith");
            OpenTab("smith", "Profile");

            // The first click opens the fields for editing and shows Save.
            m_Site.Rule("OnClickReviewProfileAccount");
            Assert.Contains("Save", m_Site.Html);
            // The second click, posted with a new legacy number, saves it.
            m_Site.Post("wxrule", "OnClickReviewProfileAccount", "ebLegacyAccountNumber", "L-88");

            // The legacy number is saved. The account number is untouched.
            Assert.Equal("L-88", TestDb.Exec("SELECT LegacyAccountNumber FROM Account WHERE AccountKey = @p0", account));
            Assert.Equal("1001", TestDb.Exec("SELECT Number FROM Account WHERE AccountKey = @p0", account));
        }

        [Fact]
        public void DelinquencyExemptionIsRemovedAtOnceAndCollectionsExemptionToggles()
        {
            int account = TestDb.Account("1001", "John Smith");
            // The account starts exempt, with the reason HARDSHIP.
            TestDb.Exec("UPDATE Account SET IsDelinquencyExempt = true, DelinquencyExempt = 'HARDSHIP' WHERE AccountKey = @p0", account);
            OpenTab("smith", "Maintenance");

            // The first toggle clears both the flag and the reason at once.
            m_Site.Rule("OnClickToggleDelinquencyExemptState");
            Assert.Equal(false, TestDb.Exec("SELECT IsDelinquencyExempt FROM Account WHERE AccountKey = @p0", account));
            Assert.Equal(DBNull.Value, TestDb.Exec("SELECT DelinquencyExempt FROM Account WHERE AccountKey = @p0", account));
            // Toggling again writes nothing at once. Instead it opens a window whose URL contains
            // SetDelinquencyExempt.
            m_Site.Rule("OnClickToggleDelinquencyExemptState");
            Assert.Contains("SetDelinquencyExempt", System.Text.RegularExpressions.Regex.Match(m_Site.Html, "window\\.open\\('([^']+)'").Groups[1].Value);

            // The collections exemption is written at once.
            m_Site.Rule("OnClickToggleCollectionsExemptState");
            Assert.Equal(true, TestDb.Exec("SELECT IsExemptFromCollections FROM Account WHERE AccountKey = @p0", account));
        }

        [Fact]
        public void DelinquencyHoldIsSavedAndReleasedAndADecrementBelowTheFirstLevelIsRefused()
        {
            // A single milestone at level 1.
            int account = TestDb.Account("1001", "John Smith", flags: "D");
            object first = TestDb.Exec("INSERT INTO DelinquencyMilestone (Code, Level, DaysDue) VALUES ('NOTICE', 1, 10) RETURNING DelinquencyMilestoneKey");
            object billType = TestDb.Exec("INSERT INTO BillType (BillType) VALUES ('Water') RETURNING BillTypeKey");
            TestDb.Exec("INSERT INTO AccountDelinquency (Account, BillType, Milestone, DelinquencyEntryDate) VALUES (@p0, @p1, @p2, '2026-11-01')", account, billType, first);
            OpenTab("smith", "Delinquency");

            // Holds row 0.
            m_Site.Post("wxrule", "OnClickHoldDelinquencyAction||action_Delinquency", "gdAccountDelinquency$sel", "0");
            Assert.Equal(true, TestDb.Exec("SELECT IsInHold FROM AccountDelinquency"));
            // The tab is switched to again before each further action.
            m_Site.Rule("Rule_swpDelinquency", "tbDelinquency", "tpAccountInfo");
            // Releasing row 0 clears the hold.
            m_Site.Post("wxrule", "OnClickReleaseHoldAction||action_Delinquency", "gdAccountDelinquency$sel", "0");
            Assert.Equal(false, TestDb.Exec("SELECT IsInHold FROM AccountDelinquency"));

            m_Site.Rule("Rule_swpDelinquency", "tbDelinquency", "tpAccountInfo");
            // Decrementing from level 1 asks for level 0, which no milestone has.
            m_Site.Post("wxrule", "OnClickDecrementDelinquencyAction||action_Delinquency", "gdAccountDelinquency$sel", "0");
            // The failure is reported as a message.
            Assert.Contains("There is no delinquency milestone at level 0", m_Site.Messages);
            // The milestone is unchanged.
            Assert.Equal(first, TestDb.Exec("SELECT Milestone FROM AccountDelinquency"));
        }

        [Fact]
        public void ProfileContactsAndDelinquencyActionLinksStayAfterAPlainPost()
        {
            int account = TestDb.Account("1001", "John Smith", flags: "D");
            // A responsible party, whose name the profile lists.
            TestDb.Exec("INSERT INTO AccountContact (Account, IsResponsibleParty) VALUES (@p0, true)", account);
            TestDb.Exec("INSERT INTO ResponsibleParty (Account, EffectiveDate, ResponsibleParty) VALUES (@p0, '2025-03-01', 'Mary Jones')", account);
            object milestone = TestDb.Exec("INSERT INTO DelinquencyMilestone (Code, Level, DaysDue) VALUES ('NOTICE', 1, 10) RETURNING DelinquencyMilestoneKey");
            TestDb.Exec("INSERT INTO AccountDelinquency (Account, Milestone, DelinquencyEntryDate) VALUES (@p0, @p1, '2026-11-01')", account, milestone);
            OpenTab("smith", "Profile");
            // After a plain postback the name is still listed, followed by <BR>.
            m_Site.Post();
            Assert.Contains("Mary Jones<BR>", m_Site.Html);

            m_Site.Rule("Rule_swpDelinquency", "tbDelinquency", "tpAccountInfo");
            // After a plain postback the delinquency tab still renders its hold link.
            m_Site.Post();
            // Reads the hold link's argument from the page.
            string hold = Regex.Match(m_Site.Html, "__doPostBack\\('wxrule','(OnClickHoldDelinquencyAction[^']*)'\\)\">Hold at Current Level<").Groups[1].Value;
            // Posts that argument with row 0 chosen, and the hold is saved.
            m_Site.Post("wxrule", hold, "gdAccountDelinquency$sel", "0");
            Assert.Equal(true, TestDb.Exec("SELECT IsInHold FROM AccountDelinquency"));
        }

        [Fact]
        public void MaintenanceTogglesArrangementsAndChecksAndSavesThem()
        {
            int account = TestDb.Account("1001", "John Smith");
            OpenTab("smith", "Maintenance");

            // Two toggles, with the tab switched to between them.
            m_Site.Rule("OnClickDoNotAllowArrangements");
            m_Site.Rule("Rule_swpMaintenance", "tbMaintenance", "tpAccountInfo");
            m_Site.Rule("OnClickDoNotAcceptCheck");

            // DoNotArrange is now true and IsAcceptChecks false.
            Assert.Equal(true, TestDb.Exec("SELECT DoNotArrange FROM Account WHERE AccountKey = @p0", account));
            Assert.Equal(false, TestDb.Exec("SELECT IsAcceptChecks FROM Account WHERE AccountKey = @p0", account));
            // The redrawn tab offers "Allow arrangements".
            m_Site.Rule("Rule_swpMaintenance", "tbMaintenance", "tpAccountInfo");
            Assert.Contains(">Allow arrangements<", m_Site.Html);
        }

        /// <summary>The viewer draws its consumption chart only under the refused licence, so no page
        /// shows it: the chart is filled as the viewer fills it (month codes Month + 12 x Year, the
        /// newest month's usage in the last bar) and each bar's label is read under it.</summary>
        [Fact]
        public void ConsumptionChartLabelsEachMonthUnderItsOwnBar()
        {
            // One series of four values. The first is the no-value default and the others are 10,
            // 30 and 20.
            BarChart chart = new BarChart("chtConsumption");
            BarChart.BarChartItem water = new BarChart.BarChartItem();
            water.Values.AddRange(new[] { NullDefault.DoubleDefault, 10, 30, 20 });
            chart.Items.Add(water);
            // The month code is 9 + 12 × 2026 = 24321.
            chart.SetMonthXLabels(9 + 12 * 2026, 1, 3, CultureInfo.InvariantCulture);

            // Splits the HTML into table rows. Row 0 holds the bars and row 1 the labels.
            string[] rows = Regex.Matches(chart.ToHtml(), "<tr>(.*?)</tr>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            // Reads each bar's title attribute in order.
            var bars = Regex.Matches(rows[0], "<td title=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value);
            // Reads the label cells, skipping the row's first cell so that labels line up with
            // bars.
            var labels = Regex.Matches(rows[1], "<td>([^<]*)</td>").Cast<Match>().Skip(1).Select(m => m.Groups[1].Value);
            // Pairs each bar with its label by position. The no-value bar has an empty title and
            // an empty label, and the bars of 10, 30 and 20 carry Sep, Oct and Nov 2026.
            Assert.Equal(new[] { "|", "10|Sep 2026", "30|Oct 2026", "20|Nov 2026" }, bars.Zip(labels, (b, l) => b + "|" + l).ToArray());
        }
    }
}
