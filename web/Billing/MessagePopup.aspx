<%@ Page Language="C#" Inherits="Welririx.Billing.MessagePopup" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head><title>Bill Message</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="BillTypeMessagesSetup.Account.Number" ReadOnly="true" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="BillTypeMessagesSetup.Account.Customer" ReadOnly="true" /></p>
        <wxp:AddressControl ID="AddressControl1" runat="server">Address <wx:EditBox ID="ebAddress" runat="server" Bind="BillTypeMessagesSetup.Account.Address.Street" ReadOnly="true" /></wxp:AddressControl>
    </wx:GroupArea>
    <wx:GroupArea ID="gaLogGrid" runat="server" Title="Bill Message">
        <p><wx:EditBox ID="ebMessageCode" runat="server" LabelText="Message Code" Required="true" Bind="BillTypeMessagesSetup.Message.Code"
               ChangeRuleId="OnChangeEnableSave" PopupRuleId="OnMessageSearchPopup" /></p>
        <p><wx:EditBox ID="ebMessageText" runat="server" LabelText="Message" Bind="BillTypeMessagesSetup.Message.Text" ReadOnly="true" /></p>
        <wx:Grid ID="grdDisplayLogs" runat="server" Visible="false"><wx:GridColumn ID="gcLogType" /></wx:Grid>
        <p><wx:Button ID="btnSave" runat="server" Text="Save" ClickRuleId="DefaultSaveRule" />
           <wx:Button ID="btnDelete" runat="server" Text="Delete" ClickRuleId="OnClickDeleteMessage" />
           <wx:Button ID="btnCancel" runat="server" Text="Cancel" ClickRuleId="CloseWindow" /></p>
    </wx:GroupArea>
</form>
</body>
</html>
