<%@ Page Language="C#" Inherits="Welririx.Billing.ContactPopup" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Account Contacts</title></head>
<body>
<form id="form1" runat="server">
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <wx:EditBox ID="ebAccountNo" runat="server" LabelText="Account No" Bind="Account.Number" ReadOnly="true" />
        <wx:EditBox ID="ebCustomer" runat="server" LabelText="Customer" Bind="Account.Customer" ReadOnly="true" />
        <wxp:AddressControl ID="AddressControl1" runat="server" Bind="Account.Address" />
    </wx:GroupArea>
    <wx:GroupArea ID="gaContactArea" runat="server" Title="Select the contact of the service request">
        <wx:Grid ID="grdContactList" runat="server" Bind="ContactCollection" KeyColumn="gcContactKey" MultiSelect="true">
            <wx:GridColumn ID="gcContactKey" Bind="ContactCollection.PrimaryKey" HideAlways="true" />
            <wx:GridColumn ID="gcIdentity" Bind="ContactCollection.Identity.FullName" Caption="Contact" />
            <wx:GridColumn ID="gcRelationship" Bind="ContactCollection.Relationship" Caption="Relationship" />
        </wx:Grid>
    </wx:GroupArea>
    <wx:NavigationBar ID="navBarContact" runat="server" NextRuleId="OnClickNext" />
    <wx:Button ID="btSkip" runat="server" Text="Skip" ClickRuleId="OnClickSkip" />
    <wx:Button ID="btCancel" runat="server" Text="Cancel" ClickRuleId="OnClickCancel" />
</form>
</body>
</html>
