/*
 * Checks the expiring surety bond list on the start page. Bonds for one account are seeded to
 * expire at day offsets from today; the tests check which bonds are listed and how the edit and
 * delete commands treat the selected rows.
 */
using System;
using System.Linq;
using Xunit;

namespace Welririx.Billing.Tests
{
    /// <summary>The expiring surety bonds to-do list, hosted by the start page as the dashboard.</summary>
    public class ExpiringSuretyBondTests : IDisposable
    {
        private readonly Site m_Site = new Site();

        public ExpiringSuretyBondTests()
        {
            TestDb.Clear();
            int account = TestDb.Account("1001", "John Smith");
            // Expiries are 10, 30 and 31 days ahead and one day ago, which tests both ends of the
            // 30-day window.
            foreach (var bond in new[] { Tuple.Create("P10", 10), Tuple.Create("P30", 30), Tuple.Create("P31", 31), Tuple.Create("P-1", -1) })
                TestDb.Exec("INSERT INTO SuretyBond (Account, PolicyNumber, PolicyAmount, ExpiryDate) VALUES (@p0, @p1, 500, CURRENT_DATE + @p2)",
                    account, bond.Item1, bond.Item2);
        }

        public void Dispose()
        {
            m_Site.Dispose();
        }

        private string[] Policies()
        {
            return m_Site.Rows("grdExpiringSuretyBond").Select(r => r[2]).ToArray();
        }

        /// <summary>
        /// Picks a command rule from ddBondCommands and sends the selected row indexes as a
        /// comma-separated list.
        /// </summary>
        private void Command(string rule, string selected)
        {
            m_Site.Click("btBondCommand", "ddBondCommands", rule, "grdExpiringSuretyBond$sel", selected);
        }

        [Fact]
        public void ListsTheBondsExpiringWithin30DaysAndDeletesTheSelectedOnes()
        {
            m_Site.Get("/");
            // P30 is listed, so day 30 is inside the window; P31 and the bond past its expiry are
            // not.
            Assert.Equal(new[] { "P10", "P30" }, Policies());

            Command("OnEditSuretyBond", "1");
            // Edit either opens a window or reports that the edit applet is unavailable; the
            // messages are shown if the test fails.
            Assert.True(m_Site.Html.Contains("window.open(") || m_Site.Messages.Contains("ManageSuretyBondApplet is not available"), m_Site.Messages);

            // Row 0 is P10; after the delete only P30 is listed.
            Command("OnDeleteSuretyBond", "0");
            Assert.Equal(new[] { "P30" }, Policies());
            // The table drops from four bonds to three, so the delete removes the row.
            Assert.Equal(3L, TestDb.Exec("SELECT count(*) FROM SuretyBond"));
        }

        [Fact]
        public void EditNeedsExactlyOneSelectedRow()
        {
            m_Site.Get("/");
            // Edit fails with no row selected and also with two rows selected.
            Command("OnEditSuretyBond", "");
            Assert.Contains("Select the surety bond to edit.", m_Site.Html);
            Command("OnEditSuretyBond", "0,1");
            Assert.Contains("Select only one surety bond to edit.", m_Site.Html);
        }
    }
}
