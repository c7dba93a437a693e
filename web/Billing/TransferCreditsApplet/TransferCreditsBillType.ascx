<%@ Control Language="C#" Inherits="Welririx.Billing.TransferCreditsBillType" %>
<wx:GroupArea ID="gaTransferCredits" runat="server">
    <wx:DropDownBox ID="ddbBillType" runat="server" SelectRuleId="OnDropDownTextChanged" />
</wx:GroupArea>
<asp:PlaceHolder runat="server" Visible="false">
    <wx:DropDownBox ID="ddbReAllocateCreditToBillType" runat="server" />
    <wx:EditBox ID="ebUnpaidAmount" runat="server" />
</asp:PlaceHolder>
