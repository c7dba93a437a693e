<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Set Penalty Exemption</title></head>
<body>
<form id="form1" runat="server">
    <wx:EditBox ID="ebPenaltyExemption" runat="server" LabelText="Penalty exemption code" Bind="Account.PenaltyExemption.Code" Required="true" />
    <wx:Button ID="btSave" runat="server" Text="Save" ClickRuleId="OnSavePenaltyExempt" />
    <wx:Button ID="btClose" runat="server" Text="Close" ClickRuleId="OnClose" />
</form>
</body>
</html>
