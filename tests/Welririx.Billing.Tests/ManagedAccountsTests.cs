/*
 * Drives the start page's managed-accounts dashboard through Site, against a database that TestDb
 * empties before each test. Each test seeds its own employees and accounts with SQL, then reads
 * the grdManagedAccounts grid or the saved preference back.
 */
using System;
using System.Linq;
using Xunit;

namespace Welririx.Billing.Tests
{
    /// <summary>My Managed Accounts and its preference editor, hosted by the start page as the dashboard.</summary>
    public class ManagedAccountsTests : IDisposable
    {
        private readonly Site m_Site = new Site();

        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts from emptied tables.
        /// </summary>
        public ManagedAccountsTests()
        {
            TestDb.Clear();
        }

        public void Dispose()
        {
            m_Site.Dispose();
        }

        private void Managed(string number, string status, object employee, string street = null)
        {
            TestDb.Exec("UPDATE Account SET AssignedTo = @p0 WHERE AccountKey = @p1", employee, TestDb.Account(number, "x", status: status, street: street));
        }

        private string[] Listed()
        {
            // Site.Rows skips the grid's header row, so this yields the first cell, the account
            // number, of each data row.
            return m_Site.Rows("grdManagedAccounts").Select(r => r[0]).ToArray();
        }

        [Fact]
        public void ListsTheAssignedAccountsThatAreNotActiveOrPendingAndTheAssignedViewKeepsTheUsersOwn()
        {
            object admin = TestDb.Exec("INSERT INTO Employee (EmployeeID, Name) VALUES ('admin', 'Admin') RETURNING EmployeeKey");
            object bob = TestDb.Exec("INSERT INTO Employee (EmployeeID, Name) VALUES ('bob', 'Bob') RETURNING EmployeeKey");
            // M2 is inserted before M1 yet is expected second, so the list is expected in number
            // order. M3 and M4, with statuses A and P, are expected to be left out.
            Managed("M2", "F", bob);
            Managed("M1", "C", admin);
            Managed("M3", "A", admin);
            Managed("M4", "P", admin);

            m_Site.Get("/");
            Assert.Equal(new[] { "M1", "M2" }, Listed());

            // Saving the Assigned view narrows the list to admin's account M1 and drops Bob's M2.
            m_Site.Click("btEditPreferences").Click("btSavePreferences", "ddbViewSetting", "Assigned");
            Assert.Equal(new[] { "M1" }, Listed());
        }

        [Fact]
        public void TheAddressColumnShowsTheCompactAddressAndNothingForAnAccountWithout()
        {
            object admin = TestDb.Exec("INSERT INTO Employee (EmployeeID, Name) VALUES ('admin', 'Admin') RETURNING EmployeeKey");
            Managed("M1", "C", admin, "12 Oak Street");
            Managed("M2", "C", admin);
            // Only M1 has an address row, so this sets the city on that one address.
            TestDb.Exec("UPDATE Address SET City = 'Springfield'");

            Assert.Equal(new[] { "12 Oak Street, Springfield", "" }, m_Site.Get("/").Rows("grdManagedAccounts").Select(r => r[2]).ToArray());
        }

        [Fact]
        public void TheDefaultViewLeavesOutAnAccountWithNeitherAssigneeNorResponsibility()
        {
            TestDb.Account("M1", "x", status: "C");
            TestDb.Exec("UPDATE Account SET Responsibility = 'WATER' WHERE AccountKey = @p0", TestDb.Account("M2", "x", status: "C"));

            m_Site.Get("/");
            Assert.Equal(new[] { "M2" }, Listed());
        }

        [Fact]
        public void ThePreferenceEditorSavesTheChosenViewForTheUser()
        {
            m_Site.Get("/").Click("btEditPreferences");
            Assert.Equal("My Managed Accounts", m_Site.Value("eb_DashboardTitle"));

            m_Site.Click("btSavePreferences", "ddbViewSetting", "Assigned");
            Assert.Equal("Assigned", TestDb.Exec("SELECT Value FROM UserPreference WHERE Name = 'MyWelririxManagedAccountsViewSettings'"));

            m_Site.Get("/").Click("btEditPreferences");
            Assert.Contains("<option value=\"Assigned\" selected=\"selected\">", m_Site.Html);
        }
    }
}
