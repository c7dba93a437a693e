<%@ Page Language="C#" Inherits="Welririx.Billing.BankruptcySummary" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Record Bankruptcy</title></head>
<body>
<form id="form1" runat="server">
    <wx:EditBox ID="ebAccountNo" runat="server" LabelText="Account No" Bind="Account.Number" ReadOnly="true" />
    <wx:GroupArea ID="gaRecordBankruptcy" runat="server" Title="Bankruptcy Summary">
        <p><wx:Label ID="lblBankruptcyStatus" runat="server" /></p>
        <p><wx:Label ID="lblBankruptcyAmount" runat="server" /></p>
        <wx:TabPane ID="tpBankruptcy" runat="server">
            <wx:TabPage ID="swpBillDetail" runat="server" Title="Bill Detail" RuleId="Rule_swpBillDetail" />
            <wx:TabPage ID="swpComments" runat="server" Title="Comments" RuleId="Rule_swpComments" />
        </wx:TabPane>
    </wx:GroupArea>
    <wx:NavigationBar ID="navBarBankruptcy" runat="server" PreviousRuleId="OnClickPrevious" />
    <wx:Button ID="btnSave" runat="server" Text="Save" ClickRuleId="OnClickSave" />
</form>
</body>
</html>
