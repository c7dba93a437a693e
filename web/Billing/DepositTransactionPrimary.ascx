<%@ Control Language="C#" Inherits="Welririx.Billing.DepositTransactionPrimary" %>
<wx:GroupArea ID="gaTransactionGrid" runat="server">
    <wx:Grid ID="gdDepositTransactions" runat="server" KeyColumn="gcDepositTransactionKey">
        <wx:GridColumn ID="gcDepositTransactionKey" Bind="DepositTransaction.PrimaryKey" HideAlways="true" />
        <wx:GridColumn ID="gcDepositTransactionNumber" Bind="DepositTransaction.DepositTransactionNumber" Caption="No" ZoomRule="OnClickDepositTransactionNumber" />
        <wx:GridColumn ID="gcTransactionDate" Bind="DepositTransaction.TransactionDateTime" Caption="Date" />
        <wx:GridColumn ID="gcTransactionType" Bind="DepositTransaction.TransactionTypeInString" Caption="Type" />
        <wx:GridColumn ID="gcTransactionAmount" Bind="DepositTransaction.TransactionAmount" Caption="Amount" />
    </wx:Grid>
</wx:GroupArea>
