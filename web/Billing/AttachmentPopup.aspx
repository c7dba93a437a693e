<%@ Page Language="C#" Inherits="Welririx.Billing.AttachmentPopup" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Attachments</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <wx:EditBox ID="ebAccountNo" runat="server" LabelText="Account No" Bind="Account.Number" ReadOnly="true" />
        <wx:EditBox ID="ebCustomer" runat="server" LabelText="Customer" Bind="Account.Customer" ReadOnly="true" />
        <wxp:AddressControl ID="AddressControl1" runat="server" Bind="Account.Address" />
    </wx:GroupArea>
    <wx:GroupArea ID="gaLogGrid" runat="server" Title="Attachments">
        <wx:Grid ID="grdDisplayLogs" runat="server" Bind="AccountAttachmentCollection">
            <wx:GridColumn ID="gcLogType" Bind="AccountAttachmentCollection.AttachmentType" Caption="Type" />
            <wx:GridColumn ID="gcFileName" Bind="AccountAttachmentCollection.FileName" Caption="File" />
            <wx:GridColumn ID="gcDescription" Bind="AccountAttachmentCollection.Description" Caption="Description" />
        </wx:Grid>
    </wx:GroupArea>
</form>
</body>
</html>
