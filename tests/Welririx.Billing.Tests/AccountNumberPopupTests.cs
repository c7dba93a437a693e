/*
 * Drives the account number popup on the running site. Each test seeds accounts, posts the popup
 * event from an account number box, then checks the matching rows and where the chosen number ends
 * up. Numbers reads the account number cell (index 1) of each row in gdAccountNumberSearch.
 */
using System;
using System.Linq;
using Xunit;

namespace Welririx.Billing.Tests
{
    /// <summary>The account number popup, opened from Lookup's and the viewer's account number box.</summary>
    public class AccountNumberPopupTests : IDisposable
    {
        private readonly Site m_Site = new Site();

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from an empty database.
        /// </summary>
        public AccountNumberPopupTests()
        {
            TestDb.Clear();
        }

        public void Dispose()
        {
            m_Site.Dispose();
        }

        private string[] Numbers()
        {
            return m_Site.Rows("gdAccountNumberSearch").Select(r => r[1]).ToArray();
        }

        [Fact]
        public void FindsAccountsByTheTypedNumberAndHandsTheChosenOneBack()
        {
            TestDb.Account("1001", "John Smith");
            TestDb.Account("2100", "Bob Jones");
            TestDb.Account("1002", "Gone Away", status: "G");
            TestDb.Account("3000", "Ann Other");

            string lookup = m_Site.Get("/").Url;
            // Typing 10 lists 2100 as well, so the number can match inside the account number and
            // not only at its start. 1002 is left out because its status is G, and 3000 has no 10
            // in it.
            m_Site.Post("ebAccountNo", "popup", "ebAccountNo", "10").OpenWindow();
            Assert.Equal(new[] { "1001", "2100" }, Numbers());

            // Row index 1 is account 2100; after the popup closes, Lookup's box holds that number.
            m_Site.Click("btSelect", "gdAccountNumberSearch$sel", "1");
            Assert.Contains("window.close()", m_Site.Html);
            Assert.Equal("2100", m_Site.Get(lookup).Value("ebAccountNo"));
        }

        [Fact]
        public void TheViewersSearchBoxTakesTheChosenNumberOverTheTypedPart()
        {
            TestDb.Account("1001", "John Smith");
            TestDb.Account("100300", "Ann Other");
            m_Site.OpenViewer("ebAccountNo", "1001");

            Site popup = m_Site.Post("ebAccountNo", "popup", "ebAccountNo", "1003").Window();
            Assert.Equal(new[] { "100300" }, popup.Rows("gdAccountNumberSearch").Select(r => r[1]).ToArray());
            popup.Click("btSelect", "gdAccountNumberSearch$sel", "0");
            Assert.Contains("window.close()", popup.Html);

            // The viewer posts back, its box still holding the typed part.
            m_Site.Post("", "", "ebAccountNo", "1003");
            // The viewer's box shows 100300 although the post sent 1003, so the chosen number
            // replaces the typed part.
            Assert.Equal("100300", m_Site.Value("ebAccountNo"));
            m_Site.Click("button1", "ebAccountNo", m_Site.Value("ebAccountNo"));
            Assert.Contains("SEARCH FOR ACCOUNTS (1 found)", m_Site.Html);
        }

        [Fact]
        public void AnEmptyNumberOpensTheSearchWithoutOneAndAChoiceIsNeeded()
        {
            TestDb.Account("1001", "John Smith");
            TestDb.Account("1002", "Jane Smith", status: "G");

            // Posting with no number opens the search with an empty grid.
            m_Site.Get("/").Post("ebAccountNo", "popup").OpenWindow();
            Assert.Empty(Numbers());

            m_Site.Click("btSearch", "ebCustomer", "smith");
            // Jane Smith, with status G, is not listed, so only 1001 matches smith.
            Assert.Equal(new[] { "1001" }, Numbers());
            // Select with no row chosen shows a message instead of closing the window.
            m_Site.Click("btSelect");
            Assert.Contains("Select a row first.", m_Site.Html);
        }
    }
}
