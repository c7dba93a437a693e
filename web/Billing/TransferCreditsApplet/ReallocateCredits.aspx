<%@ Page Language="C#" Inherits="Welririx.Billing.ReallocateCredits" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Reallocate Credits</title></head>
<body>
<form id="form1" runat="server">
    <wx:GroupArea ID="GroupArea1" runat="server" Title="Reallocate credits">
        <p><wx:EditBox ID="ebAccountNumber" runat="server" LabelText="Account No" ReadOnly="true" /></p>
        <wx:Grid ID="grdReAllocateCredits" runat="server" KeyColumn="gcTableKey" UpdateRuleId="OnUpdateReallocateCreditsGrid">
            <wx:GridColumn ID="gcTableKey" HideAlways="true" />
            <wx:GridColumn ID="gcBillType" Caption="Bill Type" />
            <wx:GridColumn ID="gcCreditType" Caption="Credit Type" />
            <wx:GridColumn ID="gcAvailableCredit" Caption="Available Credit" />
            <wx:GridColumn ID="gcCreditAmount" Caption="Amount to Reallocate" CanUpdate="true" />
        </wx:Grid>
        <p><wx:EditBox ID="ebTotalReAllocatedCredit" runat="server" LabelText="Total to reallocate" ReadOnly="true" Text="0" /></p>
        <p><wx:EditBox ID="ebUnpaidAmount" runat="server" LabelText="Unpaid amount" ReadOnly="true" /></p>
        <wx:UserControlContainer ID="uccTransferCredits" runat="server" />
        <p><wx:Label ID="lblRemark" runat="server" Text="Pick the bill type whose unpaid charges take the credit." /></p>
    </wx:GroupArea>
    <wx:NavigationBar ID="nbReAllocateCredits" runat="server" />
    <wx:Button ID="btnSave" runat="server" Text="Save" ClickRuleId="OnSaveReallocateCredits" />
    <wx:Button ID="btnClose" runat="server" Text="Close" ClickRuleId="OnClose" />
    <asp:PlaceHolder runat="server" Visible="false">
        <wx:Grid ID="Grid1" runat="server"><wx:GridColumn ID="gcReAllocatedCredit" /></wx:Grid>
        <wx:DropDownBox ID="ddbReAllocateCreditToBillType" runat="server" />
    </asp:PlaceHolder>
</form>
</body>
</html>
