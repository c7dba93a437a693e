<%@ Page Language="C#" Inherits="Welririx.Billing.AccountInformationViewer" %>
<!DOCTYPE html>
<html>
<head><title>Manage Account</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="NBAccountInformationViewer" runat="server" PreviousRuleId="OnViewPrevious" NextRuleId="OnViewNext" ClearRuleId="OnClear" />
    <%-- The account shown. --%>
    <wx:UserControlContainer ID="uccInformationSwap" runat="server" />
    <wx:GroupBox ID="GBSearch" runat="server" GroupBoxTitle="SEARCH FOR ACCOUNTS" HasHeader="true" ShowBorder="true">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" PopupRuleId="OnAccountNumberCustomPopupClick" /></p>
        <p><wx:Label ID="lblAddress" runat="server" Text="Address / owner" />
           <wx:UserControlContainer ID="UserControlContainer2" runat="server" /></p>
        <p><wx:Button ID="button1" runat="server" Text="Search" ClickRuleId="OnSearchAccounts" />
           <wx:Button ID="button2" runat="server" Text="Clear" ClickRuleId="OnClear" /></p>
    </wx:GroupBox>
</form>
</body>
</html>
