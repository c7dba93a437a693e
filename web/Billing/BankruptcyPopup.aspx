<%@ Page Language="C#" Inherits="Welririx.Billing.BankruptcyPopup" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Record Bankruptcy</title></head>
<body>
<form id="form1" runat="server">
    <wx:EditBox ID="ebAccountNo" runat="server" LabelText="Account No" Bind="Account.Number" ReadOnly="true" />
    <wx:GroupArea ID="gaRecordBankruptcy" runat="server" Title="Record Bankruptcy">
        <p><wx:EditBox ID="ebBankruptcyNumber" runat="server" LabelText="Case number" Bind="Bankruptcy.BankruptcyNumber" /></p>
        <p><wx:EditBox ID="ebBankruptcyDate" runat="server" LabelText="Petition date" Bind="Bankruptcy.BankruptcyDateTime" Required="true" /></p>
    </wx:GroupArea>
    <wx:NavigationBar ID="navBarBankruptcy" runat="server" NextRuleId="OnClickNext" />
</form>
</body>
</html>
