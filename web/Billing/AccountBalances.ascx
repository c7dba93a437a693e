<%@ Control Language="C#" Inherits="Welririx.Billing.AccountBalances" %>
<wx:GroupArea ID="gaAgingBalance" runat="server" Title="Aging">
    <p>Current <wx:EditBox ID="ebAgingCurrent" runat="server" ReadOnly="true" /></p>
    <p>Aging 1 <wx:EditBox ID="ebAging1" runat="server" ReadOnly="true" /></p>
    <p>Aging 2 <wx:EditBox ID="ebAging2" runat="server" ReadOnly="true" /></p>
    <p>Aging 3 <wx:EditBox ID="ebAging3" runat="server" ReadOnly="true" /></p>
    <p>Aging 4 <wx:EditBox ID="ebAging4" runat="server" ReadOnly="true" /></p>
    <p><wx:Label ID="lblTotalAgingLine" runat="server" Text="Total" /> <wx:EditBox ID="ebAgingTotal" runat="server" ReadOnly="true" /></p>
</wx:GroupArea>
<wx:GroupArea ID="gaActiveBalance" runat="server" Title="Active Balance">
    <p>Current <wx:EditBox ID="ebActiveCurrent" runat="server" ReadOnly="true" /></p>
    <p>Delinquent <wx:EditBox ID="ebDelinquent" runat="server" ReadOnly="true" /></p>
    <p>Penalty <wx:EditBox ID="ebPenalty" runat="server" ReadOnly="true" /></p>
    <p>Adjustment <wx:EditBox ID="ebAdjustment" runat="server" ReadOnly="true" /></p>
    <p>Overpayment <wx:EditBox ID="ebOverpayment" runat="server" ReadOnly="true" /></p>
    <p>Unpaid Deposit <wx:EditBox ID="ebUnpaidDeposit" runat="server" ReadOnly="true" /></p>
    <p><wx:Label ID="Label1" runat="server" Text="Total" /> <wx:EditBox ID="ebActiveTotal" runat="server" ReadOnly="true" /></p>
</wx:GroupArea>
<wx:GroupArea ID="gaPendingBalance" runat="server" Title="Pending Balance">
    <p>Dispute <wx:EditBox ID="ebDispute" runat="server" ReadOnly="true" /></p>
    <p>Variance <wx:EditBox ID="ebVariance" runat="server" ReadOnly="true" /></p>
    <p>Arrangement <wx:EditBox ID="ebArrangement" runat="server" ReadOnly="true" /></p>
    <p>Collection <wx:EditBox ID="ebCollection" runat="server" ReadOnly="true" /></p>
    <p>Lien <wx:EditBox ID="ebLien" runat="server" ReadOnly="true" /></p>
    <p>Bankruptcy <wx:EditBox ID="ebBankruptcy" runat="server" ReadOnly="true" /></p>
    <p><wx:Label ID="Label2" runat="server" Text="Total" /> <wx:EditBox ID="ebPendingTotal" runat="server" ReadOnly="true" /></p>
</wx:GroupArea>
<wx:GroupArea ID="gaDeposit" runat="server" Title="Deposit">
    <p>Paid Deposit <wx:EditBox ID="ebPaidDeposit" runat="server" ReadOnly="true" /></p>
    <p>Interest <wx:EditBox ID="ebInterest" runat="server" ReadOnly="true" /></p>
    <p><wx:Label ID="Label3" runat="server" Text="Total" /> <wx:EditBox ID="ebDpositTotal" runat="server" ReadOnly="true" /></p>
</wx:GroupArea>
<wx:GroupArea ID="gaAccountBalance" runat="server" Title="Account Balance">
    <p>Account Balance <wx:EditBox ID="ebAccountBalance" runat="server" ReadOnly="true" /></p>
    <p>Minimum Due <wx:EditBox ID="ebMinDue" runat="server" ReadOnly="true" /></p>
</wx:GroupArea>
