<%@ Control Language="C#" Inherits="Welririx.Billing.BankruptcyDetailPage" %>
<wx:Grid ID="grdBills" runat="server" KeyColumn="gcBillKey">
    <wx:GridColumn ID="gcBillKey" HideAlways="true" />
    <wx:GridColumn ID="gcBillType" Caption="Bill Type" />
    <wx:GridColumn ID="gcBillNumber" Caption="Bill No" />
    <wx:GridColumn ID="gcCollections" Caption="Collections" />
    <wx:GridColumn ID="gcLien" Caption="Lien" />
    <wx:GridColumn ID="gcBillDate" Caption="Bill Date" />
    <wx:GridColumn ID="gcDueDate" Caption="Due Date" />
    <wx:GridColumn ID="gcPrincipal" Caption="Principal" />
    <wx:GridColumn ID="gcPenalty" Caption="Penalty" />
    <wx:GridColumn ID="gcTotalUnpaid" Caption="Total Unpaid" />
    <wx:GridColumn ID="gcState" Caption="Pending State" />
</wx:Grid>
<wx:Button ID="btnReload" runat="server" Text="Reload" ClickRuleId="OnClickReload" />
    <asp:PlaceHolder runat="server" Visible="false">
        <wx:GroupArea ID="gaAgingBalance" runat="server"><wx:EditBox ID="ebAgingCurrent" runat="server" /><wx:EditBox ID="ebAging1" runat="server" /><wx:EditBox ID="ebAging2" runat="server" /><wx:EditBox ID="ebAging3" runat="server" /><wx:EditBox ID="ebAging4" runat="server" /><wx:EditBox ID="ebAgingTotal" runat="server" /><wx:Label ID="lblTotalAgingLine" runat="server" /></wx:GroupArea>
        <wx:GroupArea ID="gaActiveBalance" runat="server"><wx:EditBox ID="ebActiveCurrent" runat="server" /><wx:EditBox ID="ebDelinquent" runat="server" /><wx:EditBox ID="ebPenalty" runat="server" /><wx:EditBox ID="ebAdjustment" runat="server" /><wx:EditBox ID="ebOverpayment" runat="server" /><wx:EditBox ID="ebUnpaidDeposit" runat="server" /><wx:Label ID="Label1" runat="server" /><wx:EditBox ID="ebActiveTotal" runat="server" /></wx:GroupArea>
        <wx:GroupArea ID="gaPendingBalance" runat="server"><wx:EditBox ID="ebDispute" runat="server" /><wx:EditBox ID="ebVariance" runat="server" /><wx:EditBox ID="ebArrangement" runat="server" /><wx:EditBox ID="ebCollection" runat="server" /><wx:Label ID="Label2" runat="server" /><wx:EditBox ID="ebLien" runat="server" /><wx:EditBox ID="ebBankruptcy" runat="server" /><wx:EditBox ID="ebPendingTotal" runat="server" /></wx:GroupArea>
        <wx:GroupArea ID="gaDeposit" runat="server"><wx:Label ID="Label3" runat="server" /><wx:EditBox ID="ebPaidDeposit" runat="server" /><wx:EditBox ID="ebInterest" runat="server" /><wx:EditBox ID="ebDpositTotal" runat="server" /></wx:GroupArea>
        <wx:GroupArea ID="gaAccountBalance" runat="server"><wx:EditBox ID="ebAccountBalance" runat="server" /><wx:EditBox ID="ebMinDue" runat="server" /></wx:GroupArea>
    </asp:PlaceHolder>
