<%@ Control Language="C#" Inherits="Welririx.Billing.DepositTransactionSummary" %>
<wx:GroupArea ID="gaTransactionGrid" runat="server">
    <wx:Grid ID="gdDepositTransactionsSum" runat="server" KeyColumn="gcIndex">
        <wx:GridColumn ID="gcIndex" HideAlways="true" />
        <wx:GridColumn ID="gcTransactionType" Caption="Type" />
        <wx:GridColumn ID="gcTransactionDate" Caption="Date" />
        <wx:GridColumn ID="gcGroupAmount" Caption="Amount" Format="0.00" />
        <wx:GridColumn ID="gcBalAmount" Caption="Balance" Format="0.00" />
    </wx:Grid>
</wx:GroupArea>
