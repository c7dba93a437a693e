<%@ Control Language="C#" Inherits="Welririx.Billing.TransactionPrimary" %>
<wx:GroupArea ID="gaTransactionGrid" runat="server">
    <wx:Grid ID="grdTransactions" runat="server">
        <wx:GridColumn ID="gcTransactionNumber" Bind="AccountTransaction.TransactionNumber" Caption="No" />
        <wx:GridColumn ID="gcTransactionDate" Bind="AccountTransaction.TransactionDateTime" Caption="Date" />
        <wx:GridColumn ID="gcTransactionType" Bind="AccountTransaction.TransactionTypeInString" Caption="Type" />
        <wx:GridColumn ID="gcAmount" Bind="AccountTransaction.Amount" Caption="Amount" />
    </wx:Grid>
</wx:GroupArea>
