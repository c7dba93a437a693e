<%@ Page Language="C#" Inherits="Welririx.Billing.AlertGridPopup" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head><title>Account Alerts</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" ReadOnly="true" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" ReadOnly="true" /></p>
        <wxp:AddressControl ID="AddressControl1" runat="server" Bind="Account.Address" />
    </wx:GroupArea>
    <wx:GroupArea ID="gaAlertGrid" runat="server" Title="Account Alerts">
        <wx:Grid ID="grdDisplayAlerts" runat="server" Bind="AccountAlertCollection" KeyColumn="gcAccountAlertKey">
            <wx:GridColumn ID="gcAccountAlertKey" Bind="AccountAlert.AccountAlertKey" HideAlways="true" />
            <wx:GridColumn ID="gcAlert" Bind="AccountAlert.AlertDefinition.Text" Caption="Alert" ZoomRule="OnClickEditAccAlert" ZoomColumn="gcAccountAlertKey" />
            <wx:GridColumn ID="gcAlertType" Bind="AccountAlert.AccountAlertType" Caption="Type" />
            <wx:GridColumn ID="gcAppendedText" Bind="AccountAlert.AppendedAlertText" Caption="Text" />
            <wx:GridColumn ID="gcComments" Bind="AccountAlert.Comments" Caption="Comments" />
        </wx:Grid>
        <p><wx:Button ID="btAddAlert" runat="server" Text="Add Alert" ClickRuleId="OnClickAddAlert" /></p>
    </wx:GroupArea>
    <wx:GroupArea ID="gaLogGrid" runat="server" Title="Responsible Party Alerts">
        <wx:Grid ID="gdIdAlerts" runat="server" Bind="IdentityAlertCollection" KeyColumn="gcIdentityAlertKey">
            <wx:GridColumn ID="gcIdentityAlertKey" Bind="IdentityAlert.IdentityAlertKey" HideAlways="true" />
            <wx:GridColumn ID="gcIdAlert" Bind="IdentityAlert.AlertDefinition.Text" Caption="Alert" ZoomRule="OnClickEditIDAlert" ZoomColumn="gcIdentityAlertKey" />
            <wx:GridColumn ID="gcIdAlertType" Bind="IdentityAlert.AlertType" Caption="Type" />
            <wx:GridColumn ID="gcEffectiveDate" Bind="IdentityAlert.EffectiveDate" Caption="Effective" />
            <wx:GridColumn ID="gcExpireDate" Bind="IdentityAlert.ExpireDate" Caption="Expires" />
            <wx:GridColumn ID="gcIdComments" Bind="IdentityAlert.Comments" Caption="Comments" />
        </wx:Grid>
        <wx:Grid ID="grdDisplayLogs" runat="server" Visible="false" />
    </wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
