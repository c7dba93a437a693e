<%@ Page Language="C#" Inherits="Welririx.Billing.ServiceGridPopup" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head><title>Account Services</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" ReadOnly="true" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" ReadOnly="true" /></p>
        <wxp:AddressControl ID="AddressControl1" runat="server" Bind="Account.Address" />
    </wx:GroupArea>
    <wx:GroupArea ID="gaLogGrid" runat="server" Title="Services">
        <wx:Grid ID="grdServiceLookup" runat="server" Bind="AccountServiceCollection" KeyColumn="gcAccountServiceKey">
            <wx:GridColumn ID="gcAccountServiceKey" Bind="AccountService.AccountServiceKey" HideAlways="true" />
            <wx:GridColumn ID="gcService" Bind="AccountService.ServiceOptions.ServiceDefinition.Service" Caption="Service" ZoomRule="OnEditServices" ZoomColumn="gcAccountServiceKey" />
            <wx:GridColumn ID="gcMeterID" Bind="AccountService.MeterIDDisplay" Caption="Meter" ZoomRule="OnClickGridMeterId" />
            <wx:GridColumn ID="gcStartDate" Bind="AccountService.StartDateTime" Caption="Start" />
            <wx:GridColumn ID="gcStopDate" Bind="AccountService.StopDateTime" Caption="Stop" />
        </wx:Grid>
    </wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
