<%@ Page Language="C#" Inherits="Welririx.Billing.EditCustomTab" %>
<!DOCTYPE html>
<html>
<head><title>Edit Custom Tab</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBankruptcy" runat="server" />
    <wx:GroupArea ID="gaRecordBankruptcy" runat="server" Title="Custom Tab">
        <p>Account <wx:EditBox ID="ebAccountNo" runat="server" Bind="ViewAccount.Number" Enabled="false" /></p>
        <wx:UserControlContainer ID="uccCustomTab" runat="server" />
        <p><wx:Button ID="btSave" runat="server" Text="Save" ClickRuleId="OnClickSave" /></p>
    </wx:GroupArea>
</form>
</body>
</html>
