<%@ Page Language="C#" Inherits="Welririx.Billing.MultipleMeterPopup" %>
<!DOCTYPE html>
<html>
<head><title>Service Meters</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Service">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="AccountService.Account.Number" ReadOnly="true" />
           Service <wx:EditBox ID="ebService" runat="server" Bind="AccountService.ServiceOptions.ServiceDefinition.Service" ReadOnly="true" /></p>
    </wx:GroupArea>
    <wx:GroupArea ID="gaMeterArea" runat="server" Title="Meters">
        <wx:Grid ID="grdMeterLookup" runat="server" KeyColumn="gcCompKeys">
            <wx:GridColumn ID="gcCompKeys" HideAlways="true" />
            <wx:GridColumn ID="gcMeterIDs" Caption="Meter ID" />
            <wx:GridColumn ID="gcRelationship" Caption="+/-" />
            <wx:GridColumn ID="gcSerStartDate" Caption="Start Date" />
            <wx:GridColumn ID="gcSerStopDate" Caption="Stop Date" />
        </wx:Grid>
    </wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
