<%@ Page Language="C#" Inherits="Welririx.Billing.BulkCreateserviceRequest" %>
<!DOCTYPE html>
<html>
<head><title>Create Service Requests</title></head>
<body>
<form id="form1" runat="server">
    <wx:GroupArea ID="gaServiceRequest" runat="server" Title="Create a service request for each chosen account">
        <p><wx:EditBox ID="ebRequestType" runat="server" LabelText="Request type" Required="true"
               Bind="ServiceRequest.RequestType.RequestType" ChangeRuleId="OnRequestTypeChange" PopupRuleId="OpenReqTypeLookupWin" /></p>
        <p><wx:Button ID="btCreate" runat="server" Text="Create" ClickRuleId="OnSaveRequests" />
           <wx:Button ID="btCancel" runat="server" Text="Cancel" ClickRuleId="CloseWindow" /></p>
    </wx:GroupArea>
</form>
</body>
</html>
