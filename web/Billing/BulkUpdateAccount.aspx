<%@ Page Language="C#" Inherits="Welririx.Billing.BulkUpdateAccount" %>
<!DOCTYPE html>
<html>
<head><title>Update Accounts</title></head>
<body>
<form id="form1" runat="server">
    <wx:GroupArea ID="gaBulkUpdate" runat="server" Title="Update Accounts">
        <p>Tick the fields to set on every chosen account.</p>
        <p><wx:CheckBox ID="cbStatus" runat="server" Text="Status" />
           <wx:DropDownBox ID="ddStatus" runat="server" Bind="Account.Status">
                <wx:DropDownItem Value="A" Text="Active" />
                <wx:DropDownItem Value="O" Text="Open" />
                <wx:DropDownItem Value="P" Text="Pending" />
                <wx:DropDownItem Value="S" Text="Suspended" />
                <wx:DropDownItem Value="F" Text="Final" />
                <wx:DropDownItem Value="C" Text="Closed" />
           </wx:DropDownBox></p>
        <p><wx:CheckBox ID="cbBillingStatus" runat="server" Text="Billing status" />
           <wx:EditBox ID="ebBillingStatus" runat="server" Bind="Account.BillingStatus.Code" /></p>
        <p><wx:CheckBox ID="cbBillingCycle" runat="server" Text="Billing cycle" />
           <wx:EditBox ID="ebBillingCycle" runat="server" Bind="Account.BillingCycle.Code" /></p>
        <p><wx:Button ID="btSave" runat="server" Text="Save" ClickRuleId="OnSave" />
           <wx:Button ID="btCancel" runat="server" Text="Cancel" ClickRuleId="OnCancel" /></p>
    </wx:GroupArea>
</form>
</body>
</html>
