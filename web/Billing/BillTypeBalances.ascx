<%@ Control Language="C#" Inherits="Welririx.Billing.BillTypeBalances" %>
<wx:GroupArea ID="gaBillTypeBalances" runat="server" Title="Bill Type Balances">
<wx:Grid ID="gdBillTypeBalances" runat="server" KeyColumn="gcBillTypeKey">
    <wx:GridColumn ID="gcBillType" Caption="Bill Type" />
    <wx:GridColumn ID="gcCurrent" Caption="Current" />
    <wx:GridColumn ID="gcDelinquent" Caption="Delinquent" />
    <wx:GridColumn ID="gcPenalty" Caption="Penalty" />
    <wx:GridColumn ID="gcTotal" Caption="Total" />
    <wx:GridColumn ID="gcPending" Caption="Pending" />
    <wx:GridColumn ID="gcGrdBalance" Caption="Balance" />
    <wx:GridColumn ID="gcBillTypeKey" HideAlways="true" />
</wx:Grid>
</wx:GroupArea>
