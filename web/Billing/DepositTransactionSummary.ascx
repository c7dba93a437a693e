<%@ Control Language="C#" Inherits="Welririx.Billing.DepositTransactionSummary" %>
<wx:GroupArea ID="gaTransactionGrid" runat="server">
    <wx:Grid ID="gdDepositTransactionsSum" runat="server" KeyColumn="gcIndex">
        <wx:GridColumn ID="gcIndex" HideAlways="true" />
        <wx:GridColumn ID="gcTransactionType" Caption="Type" />
        <wx:GridColumn ID="gcTransactionDate" Caption="Date" />
        <wx:GridColumn ID="gcGroupAmount" Caption="Amount" />
        <wx:GridColumn ID="gcBalAmount" Caption="Balance" />
    </wx:Grid>
</wx:GroupArea>
