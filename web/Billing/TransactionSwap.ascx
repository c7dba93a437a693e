<%@ Control Language="C#" Inherits="Welririx.Billing.TransactionSwap" %>
<wx:GroupArea ID="gaTransactions" runat="server" Title="Transactions">
<wx:TextTemplate ID="ttViewAllUnappliedCreditsTransactionsLink" runat="server" Template="{0}"><wx:Label ID="ttViewAllUnappliedCreditsTransactionsLink_0" runat="server" Text="View all transactions" ClickRuleId="OnViewAllAccountTransactions" /></wx:TextTemplate>
</wx:GroupArea>
