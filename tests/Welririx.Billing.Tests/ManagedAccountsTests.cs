using System;
using Xunit;

namespace Welririx.Billing.Tests
{
    /// <summary>Job 39: My Managed Accounts and its preference editor, hosted by the start page as the dashboard.</summary>
    public class ManagedAccountsTests : IDisposable
    {
        private readonly Site m_Site = new Site();

        public ManagedAccountsTests()
        {
            TestDb.Clear();
        }

        public void Dispose()
        {
            m_Site.Dispose();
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
