<%@ Control Language="C#" Inherits="Welririx.Billing.BillTypeBalances" %>
<wx:GroupArea ID="gaBillTypeBalances" runat="server" Title="Bill Type Balances">
    <wx:Grid ID="gdBillTypeBalances" runat="server" KeyColumn="gcBillTypeKey">
        <wx:GridColumn ID="gcBillType" Caption="Bill Type" />
        <wx:GridColumn ID="gcCurrent" Caption="Current" Format="0.00" />
        <wx:GridColumn ID="gcDelinquent" Caption="Delinquent" Format="0.00" />
        <wx:GridColumn ID="gcPenalty" Caption="Penalty" Format="0.00" />
        <wx:GridColumn ID="gcTotal" Caption="Total" Format="0.00" />
        <wx:GridColumn ID="gcPending" Caption="Pending" Format="0.00" />
        <wx:GridColumn ID="gcGrdBalance" Caption="Balance" Format="0.00" />
        <wx:GridColumn ID="gcBillTypeKey" HideAlways="true" />
    </wx:Grid>
</wx:GroupArea>
