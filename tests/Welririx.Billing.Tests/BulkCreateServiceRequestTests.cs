/*
 * Checks bulk creation of service requests from the Lookup list. One request type, LEAK, and three
 * accounts with streets are seeded. Search rows 0 and 2 are chosen, and the popup saves with that
 * type.
 */
using System;
using Xunit;

namespace Welririx.Billing.Tests
{
    /// <summary>A service request for each account chosen in the Lookup list.</summary>
    public class BulkCreateServiceRequestTests : IDisposable
    {
        private readonly Site m_Site = new Site();

        public BulkCreateServiceRequestTests()
        {
            TestDb.Clear();
        }

        public void Dispose()
        {
            m_Site.Dispose();
        }

        [Fact]
        public void OneRequestOfTheChosenTypeIsSavedForEachChosenAccountAtItsAddress()
        {
            TestDb.Exec("INSERT INTO ServiceRequestType (RequestType, RequestDescription) VALUES ('LEAK', 'Leak')");
            TestDb.Account("1001", "A", street: "12 Oak Street");
            TestDb.Account("1002", "B", street: "4 Elm Road");
            TestDb.Account("2001", "C", street: "7 Oak Lane");

            string lookup = m_Site.Get("/").Click("btSearch").Url;
            // The assertion below expects rows 0 and 2 to be 1001 and 2001, so 1002 gets no
            // request.
            m_Site.Click("btCreateServiceRequests", "grdSearch$sel", "0,2").OpenWindow();
            m_Site.Post("ebRequestType", "", "ebRequestType", "LEAK").Click("btCreate");

            Assert.Contains("window.close()", m_Site.Html);
            // Each request links to its own account's address and to the chosen type; string_agg
            // orders the rows by account number.
            Assert.Equal("1001 12 Oak Street LEAK,2001 7 Oak Lane LEAK", TestDb.Exec(
                "SELECT string_agg(a.Number || ' ' || d.Street || ' ' || t.RequestType, ',' ORDER BY a.Number) FROM ServiceRequest r " +
                "JOIN Account a ON a.AccountKey = r.Account JOIN Address d ON d.AddressKey = r.Address JOIN ServiceRequestType t ON t.ServiceRequestTypeKey = r.RequestType"));
            // Each request also gets one primary-caller CustomerCall, so two in all.
            Assert.Equal(2L, TestDb.Exec("SELECT count(*) FROM CustomerCall WHERE IsPrimaryCaller"));
            // Back on Lookup, the page reports the count of requests made.
            Assert.Contains("2 service request(s) created.", m_Site.Get(lookup).Html);
        }
    }
}
