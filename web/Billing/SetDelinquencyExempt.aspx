<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Set Delinquency Exempt</title></head>
<body>
<form id="form1" runat="server">
    <wx:EditBox ID="ebDelinquencyExempt" runat="server" LabelText="Exemption reason" Bind="ExemptAccount.DelinquencyExempt.Code" Required="true" />
    <wx:Button ID="btSave" runat="server" Text="Save" ClickRuleId="OnClickSave" />
    <wx:Button ID="btClose" runat="server" Text="Close" ClickRuleId="OnClickClose" />
</form>
</body>
</html>
