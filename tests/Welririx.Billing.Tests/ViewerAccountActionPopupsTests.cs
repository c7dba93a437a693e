/*
 * Exercises the viewer's account-action popups end to end. Each test empties the database, seeds
 * account 1001 at 12 Oak Street, and opens Lookup and the viewer through Site. It then fires
 * applet rules or grid postbacks and follows the window that the response opens. Finally it checks
 * the page, its messages or the rows in the database. A popup Site shares the viewer's HttpClient
 * and session, so a later viewer.Post() shows what the popup saved.
 */
using System;
using System.Linq;
using Xunit;

namespace Welririx.Billing.Tests
{
    /// <summary>
    /// Popups that the Account Information Viewer opens (attachments, contacts,
    /// bankruptcy, surety bond, transfer and reallocate credits, penalty and delinquency
    /// exemptions), each from the start page through Lookup and the viewer, and the rules they
    /// rest on.
    /// </summary>
    public class ViewerAccountActionPopupsTests : IDisposable
    {
        private readonly Site m_Site = new Site();
        /// <summary>
        /// Key of account 1001, created again for each test.
        /// </summary>
        private readonly int m_Account;

        public ViewerAccountActionPopupsTests()
        {
            TestDb.Clear();
            m_Account = TestDb.Account("1001", "John Smith", street: "12 Oak Street");
        }

        public void Dispose()
        {
            m_Site.Dispose();
        }

        /// <summary>Lookup, then the viewer of the account, in its own window.</summary>
        private Site Viewer(string number = "1001")
        {
            // Searches by ebAccountNo and zooms on the first hit. If nothing is found, no window
            // opens and OpenWindow throws.
            return m_Site.OpenViewer("ebAccountNo", number);
        }

        private static object Sql(string sql, params object[] args)
        {
            return TestDb.Exec(sql, args);
        }

        private static int BillType(string name)
        {
            return (int)Sql("INSERT INTO BillType (BillType) VALUES (@p0) RETURNING BillTypeKey", name);
        }

        private static int Bill(int account, int billType, string number, string date, decimal principal, decimal payment = 0)
        {
            // DueDate is BillDate plus 30 days. A negative payment, such as -150 against a
            // principal of 100, leaves the bill overpaid by 50.
            return (int)Sql("INSERT INTO Bill (Account, BillType, BillNumber, BillDate, DueDate, Principal, PRPayment) " +
                "VALUES (@p0, @p1, @p2, @p3::date, @p3::date + 30, @p4, @p5) RETURNING BillKey", account, billType, number, date, principal, payment);
        }

        /// <summary>An unpaid charge on a bill, with its transaction: what a credit can go to.</summary>
        private static void Charge(int account, int bill, decimal amount)
        {
            // Each call inserts a new USE setup row, so two charges in one test make two setups.
            object setup = Sql("INSERT INTO LineItemSetup (Code, TypeIndicator) VALUES ('USE', 1) RETURNING LineItemSetupKey");
            object item = Sql("INSERT INTO LineItem (Account, Bill, LineItemSetup, Amount, UnpaidAmount) VALUES (@p0, @p1, @p2, @p3, @p3) RETURNING LineItemKey",
                account, bill, setup, amount);
            // UnpaidAmount starts equal to Amount, so the whole charge is open, and the
            // transaction links the charge's line item to the account.
            Sql("INSERT INTO AccountTransaction (Account, TransactionNumber, Amount, LineItem) VALUES (@p0, 1, @p1, @p2)", account, amount, item);
        }

        private static decimal Adjusted(int bill)
        {
            // Transfers and reallocations show up here: plus on the bill giving the credit, minus
            // on the bill receiving it.
            return (decimal)Sql("SELECT PRAdjustment FROM Bill WHERE BillKey = @p0", bill);
        }

        [Fact]
        public void AttachmentsListTheAccountsDocuments()
        {
            Sql("INSERT INTO AccountAttachment (Account, AttachmentType, FileName, Description) VALUES (@p0, 'DOC', 'lease.pdf', 'Lease')", m_Account);

            // Rule posts the applet rule on the viewer, and Window follows the window.open in the
            // response as a second Site on the same session.
            Site popup = Viewer().Rule("OnclickReviewProfileAttachments").Window();

            Assert.Equal("1001", popup.Value("ebAccountNo"));
            Assert.Contains("12 Oak Street", popup.Html);
            // Each grid row is its cells' text: type, file name and description.
            Assert.Equal(new[] { new[] { "DOC", "lease.pdf", "Lease" } }, popup.Rows("grdDisplayLogs"));
        }

        [Fact]
        public void TheChosenContactGoesToTheServiceRequestWhichIsNotInThisProgram()
        {
            foreach (string name in new[] { "Ann", "Bob" })
            {
                object identity = Sql("INSERT INTO ContactIdentity (FirstName, LastName) VALUES (@p0, 'Smith') RETURNING ContactIdentityKey", name);
                object contact = Sql("INSERT INTO Contact (Identity, Relationship) VALUES (@p0, 'Owner') RETURNING ContactKey", identity);
                Sql("INSERT INTO AccountContact (Account, Contact, Identity) VALUES (@p0, @p1, @p2)", m_Account, contact, identity);
            }
            Site viewer = Viewer();
            Site popup = viewer.Rule("OnCreateServiceRequest").Window();
            Assert.Equal(new[] { "Ann Smith", "Bob Smith" }, popup.Rows("grdContactList").Select(r => r[1]).ToArray());

            // The rule text is rule|argument|source. Next without a selected row is refused; with
            // row 1 selected, the popup closes.
            popup.Post("wxrule", "OnClickNext||navBarContact");
            Assert.Contains("A contact record must be selected", popup.Html);
            popup.Post("wxrule", "OnClickNext||navBarContact", "grdContactList$sel", "1");
            Assert.Contains("window.close()", popup.Html);

            // An empty Post refreshes the viewer, which then reports that the applet the chosen
            // contact was meant for is not available.
            Assert.Contains("Welririx.CRM.TakeACallApplet is not available", viewer.Post().Messages);
        }

        [Fact]
        public void AnAccountWithoutContactsOpensNoContactWindow()
        {
            Site viewer = Viewer().Rule("OnCreateServiceRequest");

            // With no contacts the rule opens no window, so Window would throw here, and the HTML
            // is checked instead.
            Assert.DoesNotContain("window.open", viewer.Html);
        }

        [Fact]
        public void BankruptcyRecordsTheUnpaidBillsUpToItsDateWithComments()
        {
            int water = BillType("WATER");
            Bill(m_Account, water, "B-1", "2026-01-01", 100);
            Bill(m_Account, water, "B-2", "2026-02-01", 80);
            // B-3 falls after the 2026-03-15 petition date. Only B-1 and B-2 are expected, and 100
            // + 80 gives the 180.00 initial amount.
            Bill(m_Account, water, "B-3", "2026-04-01", 70);

            Site popup = Viewer().Rule("OnClickRecordBankruptcy").Window();
            Assert.Equal("1001", popup.Value("ebAccountNo"));
            // Next without a petition date stays on the popup and shows the required-date message.
            popup.Rule("OnClickNext", "", "navBarBankruptcy");
            Assert.Contains("Petition date is required.", popup.Messages);

            popup.Post("wxrule", "OnClickNext||navBarBankruptcy", "ebBankruptcyNumber", "BK-7", "ebBankruptcyDate", "2026-03-15");
            Assert.Contains("BankruptcySummary.aspx", popup.Url);
            Assert.Equal(new[] { "B-1", "B-2" }, popup.Rows("grdBills").Select(r => r[1]).ToArray());
            Assert.Contains("Initial bankruptcy amount", popup.Html);

            // Switches to the comments tab first, so that ebComments is on the page; otherwise
            // Site.Name could not find the field to post.
            popup.Rule("Rule_swpComments", "swpComments", "tpBankruptcy").Click("btnSave", "ebComments", "Chapter 7");
            Assert.Contains("window.close()", popup.Html);

            // One query joins the bankruptcy row to its account and reads number, amount,
            // comments, the Pending status and IsBankrupt set to Y.
            Assert.Equal("BK-7|180.00|Chapter 7|Pending|Y", Sql(
                "SELECT b.BankruptcyNumber || '|' || b.BankruptcyInitialAmount || '|' || b.Comments || '|' || b.BankruptcyStatus || '|' || a.IsBankrupt " +
                "FROM Bankruptcy b JOIN Account a ON a.AccountKey = b.Account WHERE b.Account = @p0", m_Account));
            // Once a bankruptcy is recorded, the same rule on a new viewer reports that the
            // bankruptcy info viewer applet is not available.
            Assert.Contains("Welririx.Billing.BankruptcyInfoViewerApplet is not available", Viewer().Rule("OnClickRecordBankruptcy").Messages);
        }

        [Fact]
        public void BankruptcyListsEachUnpaidBillAfterAnEarlierCredit()
        {
            // The credit pays no bill, as the bills are not due yet.
            int water = BillType("WATER");
            // Dates counted back from today keep every bill at or before the petition date, which
            // must not lie in the future.
            Func<int, string> daysAgo = days => DateTime.Today.AddDays(-days).ToString("yyyy-MM-dd");
            // C-0 carries 150 of credit with no principal, yet B-1 and B-2 are both still expected
            // in the list.
            Bill(m_Account, water, "C-0", daysAgo(20), 0, -150);
            Bill(m_Account, water, "B-1", daysAgo(10), 100);
            Bill(m_Account, water, "B-2", daysAgo(5), 80);

            Site popup = Viewer().Rule("OnClickRecordBankruptcy").Window();
            popup.Post("wxrule", "OnClickNext||navBarBankruptcy", "ebBankruptcyNumber", "BK-8", "ebBankruptcyDate", daysAgo(0));

            Assert.Equal(new[] { "B-1", "B-2" }, popup.Rows("grdBills").Select(r => r[1]).ToArray());
        }

        [Fact]
        public void APetitionDateInTheFutureIsRefused()
        {
            Site popup = Viewer().Rule("OnClickRecordBankruptcy").Window();

            // A petition date two days ahead is refused, and the URL stays on
            // BankruptcyPopup.aspx.
            popup.Post("wxrule", "OnClickNext||navBarBankruptcy", "ebBankruptcyDate", DateTime.Today.AddDays(2).ToString("yyyy-MM-dd"));

            Assert.Contains("BankruptcyPopup.aspx", popup.Url);
            Assert.Contains("Invalid Bankruptcy Date.", popup.Html);
        }

        [Fact]
        public void ASuretyBondIsAddedThenEditedAndShowsItsValuesAgainThenDeleted()
        {
            object suretyClass = Sql("INSERT INTO AccountClass (Code, AllowSuretyBond) VALUES ('RES', true) RETURNING AccountClassKey");
            // Putting the account in a class that allows surety bonds is what makes the
            // delinquency tab list them.
            Sql("UPDATE Account SET Class = @p0 WHERE AccountKey = @p1", suretyClass, m_Account);
            // The delinquency tab lists the bonds of an account whose class allows them; Add adds one.
            Site viewer = Viewer().Rule("Rule_swpDelinquency", "tbDelinquency", "tpAccountInfo");
            // A grid postback with the argument "add" opens the add popup.
            Site popup = viewer.Post("gdSuretyBonds", "add").Window();
            popup.Click("btnSave", "ebPolicyNumber", "P-1", "ebPolicyAmount", "500", "ebEffectiveDate", "2026-01-01", "ebExpiryDate", "2027-01-01");
            Assert.Contains("The surety bond was added.", popup.Html);
            int bond = (int)Sql("SELECT SuretyBondKey FROM SuretyBond WHERE Account = @p0", m_Account);
            // viewer.Post() reposts the viewer to pick up the popup's save. The first two cells
            // are the policy number and the amount.
            Assert.Equal("P-1|500.00", string.Join("|", viewer.Post().Rows("gdSuretyBonds").Single().Take(2)));

            popup = viewer.Post().Rule("OnEditSuretyBond", bond.ToString()).Window();
            Assert.Equal("P-1", popup.Value("ebPolicyNumber"));
            // The popup shows the stored amount formatted as currency.
            Assert.Equal("$500.00", popup.Value("ebPolicyAmount"));
            popup.Click("btnSave", "ebPolicyAmount", "750", "ebCollectedAmount", "100", "ebCollectedOn", "2026-02-01");
            Assert.Contains("The surety bond was updated.", popup.Html);

            // Editing updates the one row instead of adding a second, and count(*) comes back as a
            // long.
            Assert.Equal(1L, Sql("SELECT count(*) FROM SuretyBond WHERE Account = @p0", m_Account));
            Assert.Equal("$750.00", viewer.Post().Rule("OnEditSuretyBond", bond.ToString()).Window().Value("ebPolicyAmount"));

            // delete:0 removes the first grid row, which is the only bond.
            viewer.Post().Rule("Rule_swpDelinquency", "tbDelinquency", "tpAccountInfo").Post("gdSuretyBonds", "delete:0");
            Assert.Equal(0L, Sql("SELECT count(*) FROM SuretyBond WHERE Account = @p0", m_Account));
        }

        [Fact]
        public void TheSuretyBondGridKeepsListingOnlyTheAccountsBondsAfterAnEditAndADelete()
        {
            object suretyClass = Sql("INSERT INTO AccountClass (Code, AllowSuretyBond) VALUES ('RES', true) RETURNING AccountClassKey");
            Sql("UPDATE Account SET Class = @p0 WHERE AccountKey = @p1", suretyClass, m_Account);
            // Account 2002's bond X-9 must never appear in 1001's grid.
            Sql("INSERT INTO SuretyBond (Account, PolicyNumber, PolicyAmount, EffectiveDate, ExpiryDate) VALUES " +
                "(@p0, 'P-1', 500, '2026-01-01', '2027-01-01'), (@p0, 'P-2', 600, '2026-01-01', '2027-01-01'), (@p1, 'X-9', 900, '2026-01-01', '2027-01-01')",
                m_Account, TestDb.Account("2002", "Mary Jones"));
            string[] own = { "P-1", "P-2" };
            Site viewer = Viewer().Rule("Rule_swpDelinquency", "tbDelinquency", "tpAccountInfo");
            Assert.Equal(own, viewer.Rows("gdSuretyBonds").Select(r => r[0]).ToArray());

            // zoom:1 opens P-2 for editing. After the save, both of the account's own bonds are
            // still listed in the same order.
            viewer.Post("gdSuretyBonds", "zoom:1:gcPolicyNumber").Window().Click("btnSave", "ebPolicyAmount", "650");
            Assert.Equal(own, viewer.Post().Rows("gdSuretyBonds").Select(r => r[0]).ToArray());

            // Deleting row 0 leaves only P-2, read straight from the delete postback's response.
            viewer.Post("gdSuretyBonds", "delete:0");
            Assert.Equal(new[] { own[1] }, viewer.Rows("gdSuretyBonds").Select(r => r[0]).ToArray());
        }

        [Fact]
        public void ASuretyBondNeedsItsExpiryAfterItsStartAndACollectedAmountWithItsDate()
        {
            // OnSuretyBondAddItem opens the add popup directly, without the delinquency tab or a
            // surety class.
            Site popup = Viewer().Rule("OnSuretyBondAddItem").Window();

            // An expiry date equal to the effective date is refused, so the expiry must be
            // strictly later.
            popup.Click("btnSave", "ebPolicyNumber", "P-1", "ebPolicyAmount", "500", "ebEffectiveDate", "2026-01-01", "ebExpiryDate", "2026-01-01");
            Assert.Contains("wxSetValidationMsg('ebExpiryDate','The expiry date must fall after the effective date.')", popup.Html);

            // A collected amount without an ebCollectedOn date is refused.
            popup.Click("btnSave", "ebExpiryDate", "2027-01-01", "ebCollectedAmount", "100");
            Assert.Contains("A collected amount needs the date it was collected on", popup.Html);

            // Neither refused save writes a row.
            Assert.Equal(0L, Sql("SELECT count(*) FROM SuretyBond"));
        }

        /// <summary>Source account 1001 with a credit of 50 (a bill overpaid) of WATER; target 2002 with 80 unpaid of WATER.</summary>
        private int[] Credits(out int target)
        {
            int water = BillType("WATER");
            // A principal of 100 with a payment of -150 leaves 50 of credit on B-1.
            int credit = Bill(m_Account, water, "B-1", "2026-01-01", 100, -150);
            target = TestDb.Account("2002", "Mary Jones");
            int owed = Bill(target, water, "B-9", "2026-01-01", 80);
            Charge(target, owed, 80);
            Sql("INSERT INTO AdjustmentTypeSetup (Code) VALUES ('TRANSFER'), ('REALLOCATE')");
            return new[] { credit, owed };
        }

        /// <summary>Chooses the account of a number in the account number popup, back on the transfer popup.</summary>
        private static Site PickTarget(Site popup, string number)
        {
            // The popup postback on ebAccountNum opens the account search. Selecting row 0 closes
            // it, and reposting the transfer popup picks up the chosen account.
            Site search = popup.Post("ebAccountNum", "popup").Window();
            search.Click("btSearch", "ebAccount", number).Click("btSelect", "gdAccountNumberSearch$sel", "0");
            Assert.Contains("window.close()", search.Html);
            return popup.Post();
        }

        /// <summary>The transfer popup with the target account 2002 chosen in the account number popup.</summary>
        private Site TransferTo2002()
        {
            Site popup = Viewer().Rule("OnClickTransferCredits").Window();
            // The credit row shows the bill type, Overpayment, the 50 available and an empty
            // amount to transfer.
            Assert.Equal(new[] { "WATER", "Overpayment", "50", "" }, popup.Rows("grdTransferredCredit")[0]);
            PickTarget(popup, "2002");
            Assert.Equal("2002", popup.Value("ebAccountNum"));
            // 80 is account 2002's unpaid WATER amount, set up by Credits.
            Assert.Equal("80", popup.Value("ebUnpaidAmount"));
            return popup;
        }

        [Fact]
        public void TransferCreditsMovesTheCreditToTheTargetAccountsBillType()
        {
            int target;
            int[] bills = Credits(out target);
            Site popup = TransferTo2002();

            // The update postback sets the first row's amount to 30, and the total follows it.
            popup.Post("grdTransferredCredit", "update", "grdTransferredCredit$0$gcCreditAmount", "30");
            Assert.Equal("30", popup.Value("ebTotalTransferredCredit"));
            popup.Click("btnSave");
            Assert.Contains("window.close()", popup.Html);

            // 30 moves: plus 30 on the source's credit bill and minus 30 on the target's owed
            // bill. The next popup then offers 50 - 30 = 20.
            Assert.Equal(30m, Adjusted(bills[0]));
            Assert.Equal(-30m, Adjusted(bills[1]));
            Assert.Equal("20", Viewer().Rule("OnClickTransferCredits").Window().Rows("grdTransferredCredit")[0][2]);
        }

        [Fact]
        public void ATransferLargerThanTheCreditOrNothingAtAllIsRefused()
        {
            int target;
            int[] bills = Credits(out target);
            Site popup = Viewer().Rule("OnClickTransferCredits").Window();
            // Choosing the source account as the target is refused, and the target stays empty.
            Assert.Contains("Credits cannot be transferred to the account they come from.", PickTarget(popup, "1001").Html);
            Assert.Equal("", popup.Value("ebAccountNum"));

            popup = TransferTo2002();
            // 60 is more than the 50 of credit, so it is refused and the total stays 0.
            popup.Post("grdTransferredCredit", "update", "grdTransferredCredit$0$gcCreditAmount", "60");
            Assert.Contains("The amount is more than the credit available.", popup.Html);
            Assert.Equal("0", popup.Value("ebTotalTransferredCredit"));
            popup.Post("grdTransferredCredit", "update", "grdTransferredCredit$0$gcCreditAmount", "-5");
            Assert.Contains("The amount must not be negative.", popup.Html);
            popup.Click("btnSave");
            // With nothing to transfer, Save asks for an amount above zero, and no adjustment is
            // written.
            Assert.Contains("Enter an amount to transfer greater than zero.", popup.Html);

            Assert.Equal(0m, Adjusted(bills[0]));
        }

        [Fact]
        public void ReallocateCreditsMovesACreditToAnotherBillTypeOfTheAccount()
        {
            int water = BillType("WATER"), sewer = BillType("SEWER");
            int credit = Bill(m_Account, water, "B-1", "2026-01-01", 100, -150);
            int owed = Bill(m_Account, sewer, "S-1", "2026-01-01", 60);
            Charge(m_Account, owed, 60);
            Sql("INSERT INTO AdjustmentTypeSetup (Code) VALUES ('REALLOCATE')");

            Site popup = Viewer().Rule("OnClickReallocateCredits").Window();
            // The popup preselects SEWER, the other bill type with an unpaid amount, and shows the
            // 60.00 it owes.
            Assert.Contains("<option value=\"" + sewer + "\" selected=\"selected\">SEWER</option>", popup.Html);
            Assert.Equal("60.00", popup.Value("ebUnpaidAmount"));

            popup.Post("grdReAllocateCredits", "update", "grdReAllocateCredits$0$gcCreditAmount", "40");
            popup.Click("btnSave");
            Assert.Contains("window.close()", popup.Html);

            // 40 of the 50 credit moves from WATER to SEWER, which leaves 10 to offer next time.
            Assert.Equal(40m, Adjusted(credit));
            Assert.Equal(-40m, Adjusted(owed));
            Assert.Equal("10", Viewer().Rule("OnClickReallocateCredits").Window().Rows("grdReAllocateCredits")[0][2]);
        }

        [Fact]
        public void AReallocationMustNotAddUpToMoreThanTheUnpaidAmount()
        {
            int water = BillType("WATER"), sewer = BillType("SEWER");
            Bill(m_Account, water, "B-1", "2026-01-01", 100, -150);
            // SEWER owes only 30, so a reallocation of 40 is refused even though the 50 credit
            // would cover it.
            int owed = Bill(m_Account, sewer, "S-1", "2026-01-01", 30);
            Charge(m_Account, owed, 30);

            Site popup = Viewer().Rule("OnClickReallocateCredits").Window();
            popup.Post("grdReAllocateCredits", "update", "grdReAllocateCredits$0$gcCreditAmount", "40");

            Assert.Contains("The credit to transfer is more than the unpaid amount of the bill type.", popup.Html);
            Assert.Equal("0", popup.Value("ebTotalReAllocatedCredit"));
        }

        [Fact]
        public void APenaltyExemptionCodeIsSavedAndTheNextClickOffersItsRemoval()
        {
            Site viewer = Viewer();
            Site popup = viewer.Rule("OnClickPenaltyExemption").Window();
            // Saving without a code is refused with a message.
            popup.Click("btSave");
            Assert.Contains("Penalty exemption code is required.", popup.Messages);
            popup.Click("btSave", "ebPenaltyExemption", "SENIOR");
            Assert.Contains("window.close()", popup.Html);
            Assert.Equal("SENIOR", Sql("SELECT PenaltyExemption FROM Account WHERE AccountKey = @p0", m_Account));

            // With a code already set, the rule opens no popup. Answering Yes to
            // OnConfirmPenaltyExemption clears the code to an empty string.
            viewer = Viewer().Rule("OnClickPenaltyExemption");
            Assert.DoesNotContain("window.open", viewer.Html);
            viewer.Rule("OnConfirmPenaltyExemption", "Yes");
            Assert.Equal("", Sql("SELECT PenaltyExemption FROM Account WHERE AccountKey = @p0", m_Account));
        }

        [Fact]
        public void SetDelinquencyExemptMarksTheAccountWithItsReasonAndTheNextClickRemovesIt()
        {
            Site popup = Viewer().Rule("OnClickToggleDelinquencyExemptState").Window();
            popup.Click("btSave", "ebDelinquencyExempt", "HARDSHIP");
            Assert.Contains("window.close()", popup.Html);
            // PostgreSQL renders the boolean as "true" in the concatenation, followed by the
            // stored reason.
            Assert.Equal("true|HARDSHIP", Sql("SELECT IsDelinquencyExempt || '|' || DelinquencyExempt FROM Account WHERE AccountKey = @p0", m_Account));

            // A second click removes the exemption at once, with no popup.
            Site viewer = Viewer().Rule("OnClickToggleDelinquencyExemptState");
            Assert.DoesNotContain("window.open", viewer.Html);
            Assert.Equal(false, Sql("SELECT IsDelinquencyExempt FROM Account WHERE AccountKey = @p0", m_Account));
        }
    }
}
