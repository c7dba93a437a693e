/*
 * Checks Lookup Account searches on the start page. Each test seeds accounts through TestDb and
 * then runs searches with chosen filter fields. Search reads the account numbers back from column
 * 1 of grdSearch.
 */
using System;
using System.Linq;
using Xunit;

namespace Welririx.Billing.Tests
{
    /// <summary>Lookup Account, from the start page of the running site.</summary>
    public class LookupAccountTests : IDisposable
    {
        private readonly Site m_Site = new Site();

        public LookupAccountTests()
        {
            TestDb.Clear();
        }

        public void Dispose()
        {
            m_Site.Dispose();
        }

        /// <summary>Searches from a fresh start page; returns the account numbers listed.</summary>
        private string[] Search(params string[] fields)
        {
            // A fresh page for each search keeps the fields from the previous search from carrying
            // over.
            m_Site.Get("/").Click("btSearch", fields);
            return m_Site.Rows("grdSearch").Select(r => r[1]).ToArray();
        }

        [Fact]
        public void SearchListsMatchingAccountsAndOpensTheViewerOfOne()
        {
            TestDb.Account("1001", "John Smith", street: "12 Oak Street");
            TestDb.Account("2001", "Bob Jones");

            Assert.Equal(new[] { "1001" }, Search("ebCustomer", "smith"));
            // A full row has a blank first cell, then number, name, status, street, and a blank
            // last cell.
            Assert.Equal(new[] { "", "1001", "John Smith", "A", "12 Oak Street", "" }, m_Site.Rows("grdSearch")[0]);

            // The zoom event on row 0's account number cell opens the viewer for that account.
            m_Site.Post("grdSearch", "zoom:0:gcAccountNo").OpenWindow();
            Assert.Contains("AccountInformationViewer.aspx", m_Site.Url);
            Assert.Contains(">Account 1001<", m_Site.Html);
        }

        [Fact]
        public void CustomerWordsMustAllMatchWhilePercentMatchesTheStart()
        {
            TestDb.Account("1", "John Smith");
            TestDb.Account("2", "Joan Baker");
            TestDb.Account("3", "Bob Johnson");
            TestDb.Account("4", "Smith Johnny");

            // Each word must appear in the name, in any order. Smith Johnny matches, but Bob
            // Johnson has no smith; the double space adds no empty word.
            Assert.Equal(new[] { "1", "4" }, Search("ebCustomer", "john  smith"));
            // jo matches all four names, including Bob Johnson and Smith Johnny.
            Assert.Equal(new[] { "1", "2", "3", "4" }, Search("ebCustomer", "jo"));
            // With %, the pattern must match from the start of the name. John Smith and Joan Baker
            // match; Bob Johnson and Smith Johnny do not.
            Assert.Equal(new[] { "1", "2" }, Search("ebCustomer", "jo%n"));
        }

        [Fact]
        public void StatusAllAddsNoFilterAndTheChoiceIsKeptAsAPreference()
        {
            TestDb.Account("1", "A", status: "A");
            TestDb.Account("2", "B", status: "C");
            TestDb.Account("3", "C", status: "G");

            // All adds no status filter, so accounts with status A, C and G are all listed.
            Assert.Equal(new[] { "1", "2", "3" }, Search("ddAccountStatus", "All"));
            Assert.Equal(new[] { "2" }, Search("ddAccountStatus", "C"));

            // Changing only the dropdown saves the choice, so a later fresh page comes back with C
            // selected.
            m_Site.Get("/").Post("ddAccountStatus", "", "ddAccountStatus", "C");
            m_Site.Get("/");
            Assert.Contains("<option value=\"C\" selected=\"selected\">", m_Site.Html);
        }

        [Fact]
        public void EachDelinquencyCodeFiltersOnItsFlag()
        {
            TestDb.Account("B", "x", flags: "B");
            TestDb.Account("D", "x", flags: "D");
            TestDb.Account("C", "x", flags: "C");
            TestDb.Account("L", "x", flags: "L");
            TestDb.Account("N", "x");

            // Each delinquency code lists only the account with that flag.
            foreach (string code in new[] { "B", "D", "C", "L" })
                Assert.Equal(new[] { code }, Search("ddDelinquencyStatus", code));
            // An empty code adds no filter, so all five accounts are listed, including the one
            // with no flag.
            Assert.Equal(5, Search("ddDelinquencyStatus", "").Length);
        }

        [Fact]
        public void AccountNumberBillingStatusDatesAndAddressFilter()
        {
            TestDb.Account("1001", "x", street: "12 Oak Street", billingStatus: "B", billingStatusDate: new DateTime(2026, 1, 10));
            TestDb.Account("1002", "x", street: "4 Elm Road", billingStatus: "F", billingStatusDate: new DateTime(2026, 3, 1));
            TestDb.Account("2001", "x", street: "7 Oak Lane", billingStatus: "B", billingStatusDate: new DateTime(2026, 3, 1, 15, 0, 0));

            Assert.Equal(new[] { "1001", "1002" }, Search("ebAccountNo", "100"));
            Assert.Equal(new[] { "1001", "2001" }, Search("ebBillingStatus", "B"));
            // 2001 matches because its date is 15:00 on 1 March, so the end date counts for the
            // whole day. 1001, dated 10 January, is before the range.
            Assert.Equal(new[] { "1002", "2001" }, Search("srBillingStatusDate$from", "2026-02-01", "srBillingStatusDate$to", "2026-03-01"));
            // oak matches Oak Street and Oak Lane, so case does not matter.
            Assert.Equal(new[] { "1001", "2001" }, Search("ebAddress", "oak"));
            // Filters combine: 1002 is on Elm Road, so oak together with 1002 lists nothing.
            Assert.Empty(Search("ebAddress", "oak", "ebAccountNo", "1002"));
        }
    }
}
