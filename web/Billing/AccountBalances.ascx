<%@ Control Language="C#" Inherits="Welririx.Billing.AccountBalances" %>
<wx:GroupArea ID="gaAccountBalance" runat="server" Title="Account Balance">
<table>
<tr><td>Account balance</td><td><wx:EditBox ID="ebAccountBalance" runat="server" Bind="Account.TotalBalance" ReadOnly="true" /></td></tr>
<tr><td>Minimum due</td><td><wx:EditBox ID="ebMinDue" runat="server" ReadOnly="true" /></td></tr>
</table>
</wx:GroupArea>
<wx:GroupArea ID="gaActiveBalance" runat="server" Title="Active">
<table>
<tr><td>Current</td><td><wx:EditBox ID="ebActiveCurrent" runat="server" Bind="Account.CurrentBalance" ReadOnly="true" /></td></tr>
<tr><td>Delinquent</td><td><wx:EditBox ID="ebDelinquent" runat="server" Bind="Account.DelinquentBalance" ReadOnly="true" /></td></tr>
<tr><td>Penalty</td><td><wx:EditBox ID="ebPenalty" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Adjustment</td><td><wx:EditBox ID="ebAdjustment" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Overpayment</td><td><wx:EditBox ID="ebOverpayment" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Unpaid deposit</td><td><wx:EditBox ID="ebUnpaidDeposit" runat="server" ReadOnly="true" /></td></tr>
<tr><td colspan="2"><wx:Label ID="Label1" runat="server" Text="----------" /></td></tr>
<tr><td>Total</td><td><wx:EditBox ID="ebActiveTotal" runat="server" Bind="Account.TotalBalance" ReadOnly="true" /></td></tr>
</table>
</wx:GroupArea>
<wx:GroupArea ID="gaPendingBalance" runat="server" Title="Pending">
<table>
<tr><td>Dispute</td><td><wx:EditBox ID="ebDispute" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Variance</td><td><wx:EditBox ID="ebVariance" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Arrangement</td><td><wx:EditBox ID="ebArrangement" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Collection</td><td><wx:EditBox ID="ebCollection" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Lien</td><td><wx:EditBox ID="ebLien" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Bankruptcy</td><td><wx:EditBox ID="ebBankruptcy" runat="server" ReadOnly="true" /></td></tr>
<tr><td colspan="2"><wx:Label ID="Label2" runat="server" Text="----------" /></td></tr>
<tr><td>Total</td><td><wx:EditBox ID="ebPendingTotal" runat="server" ReadOnly="true" /></td></tr>
</table>
</wx:GroupArea>
<wx:GroupArea ID="gaDeposit" runat="server" Title="Deposit">
<table>
<tr><td>Paid deposit</td><td><wx:EditBox ID="ebPaidDeposit" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Interest</td><td><wx:EditBox ID="ebInterest" runat="server" ReadOnly="true" /></td></tr>
<tr><td colspan="2"><wx:Label ID="Label3" runat="server" Text="----------" /></td></tr>
<tr><td>Total</td><td><wx:EditBox ID="ebDpositTotal" runat="server" ReadOnly="true" /></td></tr>
</table>
</wx:GroupArea>
<wx:GroupArea ID="gaAgingBalance" runat="server" Title="Aging">
<table>
<tr><td>Current</td><td><wx:EditBox ID="ebAgingCurrent" runat="server" Bind="Account.CurrentBalance" ReadOnly="true" /></td></tr>
<tr><td>Aging 1</td><td><wx:EditBox ID="ebAging1" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Aging 2</td><td><wx:EditBox ID="ebAging2" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Aging 3</td><td><wx:EditBox ID="ebAging3" runat="server" ReadOnly="true" /></td></tr>
<tr><td>Aging 4</td><td><wx:EditBox ID="ebAging4" runat="server" ReadOnly="true" /></td></tr>
<tr><td colspan="2"><wx:Label ID="lblTotalAgingLine" runat="server" Text="----------" /></td></tr>
<tr><td>Total</td><td><wx:EditBox ID="ebAgingTotal" runat="server" Bind="Account.TotalBalance" ReadOnly="true" /></td></tr>
</table>
</wx:GroupArea>
