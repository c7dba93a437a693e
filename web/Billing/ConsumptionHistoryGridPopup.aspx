<%@ Page Language="C#" Inherits="Welririx.Billing.ConsumptionHistoryGridPopup" %>
<!DOCTYPE html>
<html>
<head><title>Consumption History</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupBox ID="gaAccountInfo" runat="server" GroupBoxTitle="Account">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" ReadOnly="true" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" ReadOnly="true" /></p>
    </wx:GroupBox>
    <wx:GroupBox ID="gaLogGrid" runat="server" GroupBoxTitle="Consumption per month">
        <wx:Grid ID="grdDisplayCH" runat="server" KeyColumn="gcDisplayID">
            <wx:GridColumn ID="gcDisplayID" HideAlways="true" />
            <wx:GridColumn ID="gcMonthCode" HideAlways="true" />
            <wx:GridColumn ID="gcServiceKey" HideAlways="true" />
            <wx:GridColumn ID="gcMonth" Caption="Month" ZoomRule="OnClickServiceReadings" ZoomColumn="gcDisplayID" />
            <wx:GridColumn ID="gcService" Caption="Service" />
            <wx:GridColumn ID="gcTotalConsumption" Caption="Consumption" />
        </wx:Grid>
    </wx:GroupBox>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
