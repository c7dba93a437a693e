<%@ Control Language="C#" Inherits="Welririx.Billing.AccountInformationViewerSwap" %>
<wx:GroupBox ID="GBInformation" runat="server" HasHeader="true" ShowBorder="true">
    <p>Customer: <wx:Label ID="ebCustomer" runat="server" Bind="ViewAccount.Customer" /></p>
    <wx:UserControlContainer ID="uccAddress" runat="server">
        <wx:Label ID="lblServiceAddress" runat="server" Text="Service address:" />
        <wx:UserControlContainer ID="uccLocation" runat="server" />
        <wx:Button ID="Button1" runat="server" Text="Review Address" ClickRuleId="OnClickReviewAddress" />
    </wx:UserControlContainer>
    <table>
        <tr><td>Current balance</td><td><wx:Label ID="ebCurrentBalance" runat="server" Bind="ViewAccount.CurrentBalance" /></td></tr>
        <tr><td>Delinquent balance</td><td><wx:Label ID="ebDelinqBalance" runat="server" Bind="ViewAccount.DelinquentBalance" /></td></tr>
        <tr><td colspan="2"><wx:Label ID="lblTotalBalanceLine" runat="server" Text="----------" /></td></tr>
        <tr><td>Total balance</td><td><wx:Label ID="ebTotalBalance" runat="server" Bind="ViewAccount.TotalBalance" /></td></tr>
        <tr><td>Last 4</td><td><wx:Label ID="ebLast4" runat="server" /></td></tr>
    </table>
    <wx:TabPane ID="tpAccountInfo" runat="server">
        <wx:TabPage ID="tbSummary" runat="server" Title="Summary" RuleId="Rule_swpStatus" />
        <wx:TabPage ID="tbProfile" runat="server" Title="Profile" RuleId="Rule_swpProfile" />
        <wx:TabPage ID="tbTransactions" runat="server" Title="Transactions" RuleId="Rule_swpTransactions" />
        <wx:TabPage ID="tbDelinquency" runat="server" Title="Delinquency" RuleId="Rule_swpDelinquency" />
        <wx:TabPage ID="tbCustom" runat="server" Title="Custom" RuleId="Rule_swpCustom" />
        <wx:TabPage ID="tbMaintenance" runat="server" Title="Maintenance" RuleId="Rule_swpMaintenance" />
    </wx:TabPane>
</wx:GroupBox>
