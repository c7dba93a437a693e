/*
 * Checks the start page's utility-account tabs against two ADDRBLNG rows seeded per test, one UTIL
 * and one TAX, that share address 5 and contact 7.
 */
using System;
using Xunit;

namespace Welririx.Billing.Tests
{
    /// <summary>The utility accounts tabs of address and contact maintenance, hosted by the start page.</summary>
    public class UtilAcctDMTests : IDisposable
    {
        private readonly Site m_Site = new Site();

        public UtilAcctDMTests()
        {
            TestDb.Clear();
            // The TAX row has the same keys as the UTIL row, so 99.00 must not appear on either
            // tab.
            TestDb.Exec("INSERT INTO ADDRBLNG (ACCTTYPE, ADDRKEY, CONTACTKEY, CURRENTBAL, ACCTBAL) VALUES ('UTIL', 5, 7, 12.5, 40.25), ('TAX', 5, 7, 99, 99)");
        }

        public void Dispose()
        {
            m_Site.Dispose();
        }

        [Fact]
        public void TheAddressTabShowsTheUtilityBalancesOfTheTypedAddress()
        {
            m_Site.Get("/").Click("btUtilAcctAddr", "ebUtilAcctKey", "5");
            Assert.Contains("12.50", m_Site.Html);
            Assert.Contains("40.25", m_Site.Html);
            Assert.DoesNotContain("99.00", m_Site.Html);
        }

        [Fact]
        public void TheContactTabReadsByContactKey()
        {
            m_Site.Get("/").Click("btUtilAcctContact", "ebUtilAcctKey", "7");
            Assert.Contains("40.25", m_Site.Html);
            // No row has contact key 5, so the contact tab finds no account.
            m_Site.Click("btUtilAcctContact", "ebUtilAcctKey", "5");
            Assert.Contains("There is no Account Information for this contact.", m_Site.Html);
        }
    }
}
