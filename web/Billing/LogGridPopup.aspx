<%@ Page Language="C#" Inherits="Welririx.Billing.LogGridPopup" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head><title>Account Logs</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" ReadOnly="true" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" ReadOnly="true" /></p>
        <wxp:AddressControl ID="AddressControl1" runat="server" Bind="Account.Address" />
    </wx:GroupArea>
    <wx:GroupArea ID="gaLogGrid" runat="server" Title="Logs">
        <wx:Grid ID="grdDisplayLogs" runat="server" Bind="LogCollection" KeyColumn="gcLogKey">
            <wx:GridColumn ID="gcLogKey" Bind="Log.LogKey" HideAlways="true" />
            <wx:GridColumn ID="gcLogType" Bind="Log.Type.Description" Caption="Type" ZoomRule="OnClickLogEdit" ZoomColumn="gcLogKey" />
            <wx:GridColumn ID="gcLogFromDate" Bind="Log.LogFromDate" Caption="From" />
            <wx:GridColumn ID="gcLogToDate" Bind="Log.LogToDate" Caption="To" />
            <wx:GridColumn ID="gcComments" Bind="Log.Comments" Caption="Comments" />
        </wx:Grid>
        <p><wx:Button ID="btAddLog" runat="server" Text="Add Log" ClickRuleId="OnClickLogAdd" /></p>
    </wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
