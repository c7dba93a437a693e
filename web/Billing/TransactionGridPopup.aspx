<%@ Page Language="C#" Inherits="Welririx.Billing.TransactionGridPopup" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head><title>Transactions</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" ReadOnly="true" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" ReadOnly="true" /></p>
        <wxp:AddressControl ID="AddressControl1" runat="server" Bind="Account.Address" />
    </wx:GroupArea>
    <wx:GroupArea ID="gaTransactionGrid" runat="server" Title="Transactions">
        <wx:TabPane ID="tpAllTransactions" runat="server">
            <wx:TabPage ID="tabTransactions" runat="server" Title="Transactions" RuleId="Rule_SwapTransactionPrimary" />
            <wx:TabPage ID="tabTransactionSummary" runat="server" Title="Summary" RuleId="Rule_SwapTransactionSummary" />
        </wx:TabPane>
    </wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
