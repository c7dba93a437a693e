<%@ Page Language="C#" Inherits="Welririx.Billing.ConsumptionPerPeriodPopup" %>
<!DOCTYPE html>
<html>
<head><title>Consumption per Period</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Period">
        <wx:TextTemplate ID="ttService" runat="server" Template="{0}"><wx:Label ID="lblService" runat="server" /></wx:TextTemplate>
        <wx:TextTemplate ID="ttMonth" runat="server" Template="{0}"><wx:Label ID="lblMonth" runat="server" /></wx:TextTemplate>
    </wx:GroupArea>
    <wx:GroupArea ID="gaLogGrid" runat="server" Title="Readings">
        <wx:Grid ID="grdDisplayReadings" runat="server" Bind="MeterReadingCollection" KeyColumn="gcDisplayID">
            <wx:GridColumn ID="gcDisplayID" Bind="MeterReading.ReadingKey" HideAlways="true" />
            <wx:GridColumn ID="gcReadingDate" Bind="MeterReading.ReadingDateTime" Caption="Reading Date" />
            <wx:GridColumn ID="gcReading" Bind="MeterReading.Reading" Caption="Reading" />
            <wx:GridColumn ID="gcConsumption" Bind="MeterReading.BillableUsageInCubicFeet" Caption="Consumption" />
        </wx:Grid>
    </wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
