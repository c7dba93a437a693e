<%@ Page Language="C#" Inherits="Welririx.Billing.DepositTransactionGridPopup" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head><title>Deposit Transactions</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" ReadOnly="true" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" ReadOnly="true" /></p>
        <wxp:AddressControl ID="AddressControl1" runat="server" Bind="Account.Address" />
    </wx:GroupArea>
    <wx:GroupArea ID="gaTransactionGrid" runat="server" Title="Deposit Transactions">
        <wx:TabPane ID="tpDepositTransactions" runat="server">
            <wx:TabPage ID="tabDepositTransactions" runat="server" Title="Deposit Transactions" RuleId="Rule_SwapDepositTransactionPrimary" />
            <wx:TabPage ID="tabDepositTransactionSummary" runat="server" Title="Summary" RuleId="Rule_SwapDepositTransactionSummary" />
        </wx:TabPane>
    </wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
