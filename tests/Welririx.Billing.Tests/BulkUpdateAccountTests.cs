/*
 * Checks bulk update of accounts chosen in the Lookup list. Only fields whose box is ticked are
 * written, and the changes apply only to the chosen rows. An empty choice shows a message and
 * opens no window.
 */
using System;
using Xunit;

namespace Welririx.Billing.Tests
{
    /// <summary>Bulk update of the accounts chosen in the Lookup list.</summary>
    public class BulkUpdateAccountTests : IDisposable
    {
        private readonly Site m_Site = new Site();

        public BulkUpdateAccountTests()
        {
            TestDb.Clear();
        }

        public void Dispose()
        {
            m_Site.Dispose();
        }

        [Fact]
        public void TheTickedFieldsAreSavedOnEveryChosenAccount()
        {
            TestDb.Account("1001", "A", billingStatus: "B");
            TestDb.Account("1002", "B", billingStatus: "B");
            TestDb.Account("2001", "C", billingStatus: "B");

            string lookup = m_Site.Get("/").Click("btSearch").Url;
            m_Site.Click("btBulkUpdate", "grdSearch$sel", "0,1").OpenWindow();
            // The bulk update form has no billing cycle field.
            Assert.DoesNotContain("ebBillingCycle", m_Site.Html);

            // Status is ticked and set to C. Billing status is filled with X, but its box is not
            // ticked.
            m_Site.Click("btSave", "cbStatus", "on", "ddStatus", "C", "ebBillingStatus", "X");
            Assert.Contains("window.close()", m_Site.Html);
            // The two chosen accounts become C, and 2001 keeps status A, so unchosen rows are left
            // alone.
            Assert.Equal("C,C,A", TestDb.Exec("SELECT string_agg(Status, ',' ORDER BY Number) FROM Account"));
            // All three keep billing status B, because an unticked field is not saved even when it
            // is filled.
            Assert.Equal("B,B,B", TestDb.Exec("SELECT string_agg(BillingStatus, ',' ORDER BY Number) FROM Account"));
            Assert.Contains("2 account(s) updated.", m_Site.Get(lookup).Html);
        }

        [Fact]
        public void AnEmptyChoiceOpensNothing()
        {
            TestDb.Account("1001", "A");
            // Bulk update clicked with no rows chosen.
            m_Site.Get("/").Click("btSearch").Click("btBulkUpdate");
            Assert.Contains("Select one or more accounts first.", m_Site.Html);
            Assert.DoesNotContain("window.open(", m_Site.Html);
        }
    }
}
