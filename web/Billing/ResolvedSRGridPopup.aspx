<%@ Page Language="C#" Inherits="Welririx.Billing.ResolvedSRGridPopup" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head><title>Resolved Service Requests</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" ReadOnly="true" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" ReadOnly="true" /></p>
        <wxp:AddressControl ID="AddressControl1" runat="server" Bind="Account.Address" />
    </wx:GroupArea>
    <wx:GroupArea ID="gaLogGrid" runat="server" Title="Resolved Service Requests">
        <wx:Grid ID="grdDisplayLogs" runat="server" Bind="ServiceRequestCollection" KeyColumn="gcServiceRequestNumber">
            <wx:GridColumn ID="gcServiceRequestNumber" Bind="ServiceRequest.ServiceRequestNumber" Caption="Request No" ZoomRule="OnViewServiceRequest" />
            <wx:GridColumn ID="gcRequestType" Bind="ServiceRequest.RequestType.RequestType" Caption="Type" />
            <wx:GridColumn ID="gcRequestDescription" Bind="ServiceRequest.RequestType.RequestDescription" Caption="Description" />
            <wx:GridColumn ID="gcScheduledStart" Bind="ServiceRequest.ScheduledStartDateTime" Caption="Scheduled" />
            <wx:GridColumn ID="gcResolved" Bind="ServiceRequest.ResolvedDateTime" Caption="Resolved" />
        </wx:Grid>
    </wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
