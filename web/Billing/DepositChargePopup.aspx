<%@ Page Language="C#" Inherits="Welririx.Billing.DepositChargePopup" %>
<!DOCTYPE html>
<html>
<head><title>Deposit Charges</title></head>
<body>
<form id="form1" runat="server">
    <wx:GroupArea ID="gaDepositCharge" runat="server" Title="Deposit Charges">
        <wx:Grid ID="grdDepositCharge" runat="server" KeyColumn="gcDepositChargeKey">
            <wx:GridColumn ID="gcDepositCharge" Caption="Deposit Charge" />
            <wx:GridColumn ID="gcDescription" Caption="Description" />
            <wx:GridColumn ID="gcChargeBy" Caption="Charged By" />
            <wx:GridColumn ID="gcDate" Caption="Date" />
            <wx:GridColumn ID="gcAmount" Caption="Amount" />
            <wx:GridColumn ID="gcBill" Caption="Bill" />
            <wx:GridColumn ID="gcDepositChargeKey" HideAlways="true" />
            <wx:GridColumn ID="gcWaiveDepositCharge" Caption="Waive" ZoomRule="OnPopupWaiveDepositCharge" />
        </wx:Grid>
        <wx:TextTemplate ID="ttViewDITransactionLink" runat="server" Visible="false" />
    </wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
