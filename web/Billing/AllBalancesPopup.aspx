<%@ Page Language="C#" Inherits="Welririx.Billing.AllBalancesPopup" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head><title>All Balances</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" ReadOnly="true" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" ReadOnly="true" /></p>
        <wxp:AddressControl ID="AddressControl1" runat="server" Bind="Account.Address" />
    </wx:GroupArea>
    <wx:TabPane ID="tpAllBalances" runat="server">
        <wx:TabPage ID="tabBillTypeBalances" runat="server" Title="Bill Type Balances" RuleId="Rule_SwapBillTypeBalances" />
        <wx:TabPage ID="tabAccountBalances" runat="server" Title="Account Balances" RuleId="Rule_SwapAccountBalances" />
    </wx:TabPane>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
