<%@ Page Language="C#" Inherits="Welririx.Billing.AccountInformationViewerSearch" %>
<!DOCTYPE html>
<html>
<head><title>Manage Account InfoViewer</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="NBAccountInformationViewerSearch" runat="server" PreviousRuleId="OnViewPrevious" NextRuleId="OnViewNext" ClearRuleId="OnClear" />
    <wx:UserControlContainer ID="uccInformationSwap" runat="server" />
    <wx:GroupBox ID="GBSearch" runat="server" GroupBoxTitle="SEARCH FOR ACCOUNTS" HasHeader="true" ShowBorder="true">
        <p>Search by <wx:DropDownBox ID="dbSearchType" runat="server">
                <wx:DropDownItem Value="Account" Text="Account" />
                <wx:DropDownItem Value="Address" Text="Address" />
                <wx:DropDownItem Value="Owner" Text="Owner" />
            </wx:DropDownBox></p>
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" PopupRuleId="OnAccountNumberCustomPopupClick" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" /></p>
        <wx:UserControlContainer ID="uccSearchSwap" runat="server" />
        <p><wx:Button ID="button1" runat="server" Text="Search" ClickRuleId="OnSearchAccounts" />
           <wx:Button ID="button2" runat="server" Text="Clear" ClickRuleId="OnClear" /></p>
    </wx:GroupBox>
</form>
</body>
</html>
