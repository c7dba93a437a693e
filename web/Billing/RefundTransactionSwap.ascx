<%@ Control Language="C#" Inherits="Welririx.Billing.RefundTransactionSwap" %>
<wx:GroupArea ID="gaRefunds" runat="server" Title="Refunds">
<wx:Grid ID="grdRefunds" runat="server" Bind="ViewAccount.Refunds" KeyColumn="gcRefundKey">
    <wx:GridColumn ID="gcRefundKey" Bind="Refund.RefundKey" HideAlways="true" />
    <wx:GridColumn ID="gcRefundAmount" Bind="Refund.RefundAmount" Caption="Amount" />
    <wx:GridColumn ID="gcRefundStatus" Bind="Refund.Status" Caption="Status" />
    <wx:GridColumn ID="gcRefundStatusDate" Bind="Refund.StatusDateTime" Caption="Status Date" />
</wx:Grid>
</wx:GroupArea>
