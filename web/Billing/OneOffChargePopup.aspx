<%@ Page Language="C#" Inherits="Welririx.Billing.OneOffChargePopup" %>
<!DOCTYPE html>
<html>
<head><title>One-Off Charges</title></head>
<body>
<form id="form1" runat="server">
    <wx:GroupArea ID="gaDepositCharge" runat="server" Title="One-Off Charges">
        <wx:Grid ID="grdServiceCharge" runat="server" KeyColumn="gcOneoffChargeKey">
            <wx:GridColumn ID="gcOneoffCharge" Caption="One-Off Charge" />
            <wx:GridColumn ID="gcDescription" Caption="Description" />
            <wx:GridColumn ID="gcChargeBy" Caption="Charged By" />
            <wx:GridColumn ID="gcDate" Caption="Date" />
            <wx:GridColumn ID="gcQuantity" Caption="Quantity" />
            <wx:GridColumn ID="gcAmount" Caption="Amount" />
            <wx:GridColumn ID="gcBill" Caption="Bill" />
            <wx:GridColumn ID="gcOneoffChargeKey" HideAlways="true" />
        </wx:Grid>
        <wx:TextTemplate ID="ttViewDITransactionLink" runat="server" Visible="false" />
    </wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
