<%@ Page Language="C#" Inherits="Welririx.Billing.AccountInformationViewerAssign" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Assign</title></head>
<body>
<form id="form1" runat="server">
    <p><wx:DropDownBox ID="ddAssignedTo" runat="server" LabelText="Assigned to" ListBind="Employee.Name" Bind="ViewAccount.AssignedTo.PrimaryKey" /></p>
    <p><wx:EditBox ID="ebResponsibility" runat="server" LabelText="Responsibility" Bind="ViewAccount.Responsibility.Code" /></p>
    <wx:Button ID="btSave" runat="server" Text="Save" ClickRuleId="OnSaveAssignAccount" />
    <wx:Button ID="btCancel" runat="server" Text="Cancel" ClickRuleId="OnClickCloseAssignAccount" />
</form>
</body>
</html>
