<%@ Page Language="C#" Inherits="Welririx.Billing.PaymentGridPopup" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head><title>Payments</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" ReadOnly="true" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" ReadOnly="true" /></p>
        <wxp:AddressControl ID="AddressControl1" runat="server" Bind="Account.Address" />
    </wx:GroupArea>
    <wx:GroupArea ID="gaPaymentsGrid" runat="server" Title="Payments">
        <wx:GroupArea ID="gaTransactionGrid" runat="server">
            <wx:Grid ID="grdSearch" runat="server" Bind="PaymentCollection" KeyColumn="gcPaymentKey">
                <wx:GridColumn ID="gcPaymentKey" Bind="Payment.PaymentKey" HideAlways="true" />
                <wx:GridColumn ID="gcReceivedDate" Bind="Payment.ReceivedDateTime" Caption="Received" />
                <wx:GridColumn ID="gcAmount" Bind="Payment.Amount" Caption="Amount" />
                <wx:GridColumn ID="gcStatus" Bind="Payment.Status" Caption="Status" />
                <wx:GridColumn ID="gcPosted" Bind="Payment.IsPosted" Caption="Posted" />
            </wx:Grid>
        </wx:GroupArea>
    </wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
