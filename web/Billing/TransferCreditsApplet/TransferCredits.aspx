<%@ Page Language="C#" Inherits="Welririx.Billing.TransferCredits" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Transfer Credits</title></head>
<body>
<form id="form1" runat="server">
    <wx:GroupArea ID="gaReAllocateCredits" runat="server" Title="Transfer credits from">
        <wx:EditBox ID="ebAccountNumber" runat="server" LabelText="Account No" ReadOnly="true" />
    </wx:GroupArea>
    <wx:GroupArea ID="gaReallocateGrid" runat="server" Title="Credits">
        <wx:Grid ID="grdTransferredCredit" runat="server" KeyColumn="gcTableKey" UpdateRuleId="OnUpdateTransferCreditsGrid">
            <wx:GridColumn ID="gcTableKey" HideAlways="true" />
            <wx:GridColumn ID="gcBillType" Caption="Bill Type" />
            <wx:GridColumn ID="gcCreditType" Caption="Credit Type" />
            <wx:GridColumn ID="gcAvailableCredit" Caption="Available Credit" />
            <wx:GridColumn ID="gcCreditAmount" Caption="Amount to Transfer" CanUpdate="true" />
        </wx:Grid>
        <wx:EditBox ID="ebTotalTransferredCredit" runat="server" LabelText="Total to transfer" ReadOnly="true" Text="0" />
    </wx:GroupArea>
    <wx:GroupArea ID="gaBillTypes" runat="server" Title="Transfer credits to">
        <p><wx:EditBox ID="ebAccountNum" runat="server" LabelText="Account No" ReadOnly="true" PopupRuleId="OnAccountPopupSelect" /></p>
        <p><wx:EditBox ID="ebUnpaidAmount" runat="server" LabelText="Unpaid amount" ReadOnly="true" /></p>
        <wx:UserControlContainer ID="uccTransferCredits" runat="server" />
        <p><wx:Label ID="lblRemark" runat="server" Text="Pick the account and the bill type whose unpaid charges take the credit." /></p>
    </wx:GroupArea>
    <wx:NavigationBar ID="nbReAllocateCredits" runat="server" />
    <wx:Button ID="btnSave" runat="server" Text="Save" ClickRuleId="OnSaveTransferCredits" />
    <wx:Button ID="Spacer" runat="server" Text=" " Enabled="false" />
    <wx:Button ID="nbClose" runat="server" Text="Close" ClickRuleId="OnClose" />
    <asp:PlaceHolder runat="server" Visible="false">
        <wx:Grid ID="grdReAllocateCredits" runat="server" />
        <wx:EditBox ID="ebTotalReAllocatedCredit" runat="server" />
        <wx:DropDownBox ID="ddbReAllocateCreditToBillType" runat="server" />
    </asp:PlaceHolder>
</form>
</body>
</html>
