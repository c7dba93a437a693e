<%@ Control Language="C#" Inherits="Welririx.Billing.DepositTransactionSwap" %>
<wx:GroupArea ID="gaDepTransactions" runat="server" Title="Deposit Transactions">
<wx:TextTemplate ID="ttViewAllDITransactionsLink" runat="server" Template="{0}"><wx:Label ID="ttViewAllDITransactionsLink_0" runat="server" Text="View all deposit transactions" ClickRuleId="OnViewAllDepositTransactions" /></wx:TextTemplate>
<wx:GroupArea ID="GroupArea1" runat="server">
<p>Deposit balance <wx:EditBox ID="ebDepositBalance" runat="server" /> Interest balance <wx:EditBox ID="ebInterestBalance" runat="server" /></p>
<wx:Grid ID="grdServiceCharge" runat="server" />
<wx:TextTemplate ID="ttModifyDepositDemandLink" runat="server" Template="{0}"><wx:Label ID="ttModifyDepositDemandLink_0" runat="server" Text="Add deposit charge" ClickRuleId="OnAddDepositCharge" /></wx:TextTemplate>
<wx:TextTemplate ID="ttApplyToAccountRefundLink" runat="server" Template="{0}"><wx:Label ID="ttApplyToAccountRefundLink_0" runat="server" Text="Apply deposits" ClickRuleId="OnClickApplyDeposit" /></wx:TextTemplate>
<wx:TextTemplate ID="ttViewDITransactionSummaryLink" runat="server" Template="{0}"><wx:Label ID="ttViewDITransactionSummaryLink_0" runat="server" Text="View deposit transactions" ClickRuleId="OnViewAllDepositTransactions" /></wx:TextTemplate>
<wx:TextTemplate ID="ttAppEventLinkRet" runat="server" Template="{0}"><wx:Label ID="ttAppEventLinkRet_0" runat="server" Text="Return" ClickRuleId="ReturnFromQuickLink" /></wx:TextTemplate>
</wx:GroupArea>
</wx:GroupArea>
